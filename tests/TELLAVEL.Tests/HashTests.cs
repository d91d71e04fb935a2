using System.Text;
using TELLAVEL.DotNetUtils;
using Xunit;

// Expected values computed outside the code: FNV-1 (multiply, then XOR) with the published 32-bit
// offset basis and prime (FNVHash64 widens those same 32-bit constants to 64 bits); MurmurHash2 by
// the reference algorithm (implementation checked against SMHasher's verification value 0x27864C1E).
public class HashTests
{
	static byte[] B(string s) { return Encoding.ASCII.GetBytes(s); }

	[Fact]
	public void FNV32_PublishedFNV1Values()
	{
		var h = new FNVHash32();
		Assert.Equal(0x811c9dc5u, h.Hash(B("")));
		Assert.Equal(0x050c5d7eu, h.Hash(B("a")));
		Assert.Equal(0x31f0b262u, h.Hash(B("foobar")));
		Assert.Equal(1463438498u, h.Hash(B("foobar"), 5u));
		Assert.Equal(unchecked((int)0x31f0b262u), ((IHashGenerator<int>)h).Hash(B("foobar")));
		// two ints as little-endian bytes, n1 first
		Assert.Equal(3921587668u, ((IHashGenerator<uint>)h).Hash(1, 2));
		Assert.Equal(-373379628, ((IHashGenerator<int>)h).Hash(1, 2));
	}

	[Fact]
	public void FNV64_CodeConstants()
	{
		var h = new FNVHash64();
		Assert.Equal(0x00811d69050c5d7eUL, h.Hash(B("a")));
		Assert.Equal(0x130a8bed31f0b262UL, h.Hash(B("foobar")));
		Assert.Equal(422524976894945647L, ((IHashGenerator<long>)h).Hash(B("hello world")));
	}

	[Fact]
	public void MurmurHash2_ReferenceValuesForEveryTailLength()
	{
		var h = new MurmurHash2();
		Assert.Equal(892829778u, h.Hash(B("a")));
		Assert.Equal(4056618625u, h.Hash(B("foobar")));
		Assert.Equal(1920975550u, h.Hash(B("abc")));
		Assert.Equal(3787489086u, h.Hash(B("abcd")));
		Assert.Equal(3829028919u, h.Hash(B("hello world")));
		Assert.Equal(324500635u, h.Hash(B("abc"), 0u));
		// the code's own rule: empty input gives 0 whatever the seed
		Assert.Equal(0u, h.Hash(new byte[0]));
	}
}
