[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
[assembly: Xunit.TestFramework("TELLAVEL.Tests.HostedTestFramework", "TELLAVEL.Tests")]

namespace TELLAVEL.Tests
{
	/// <summary>
	/// xunit's own framework, made hosted before any test runs: a page or HttpRuntime.Cache touched
	/// before that makes ASP.NET's configuration ignore the tests' web.config for the whole run.
	/// </summary>
	public class HostedTestFramework : Xunit.Sdk.XunitTestFramework
	{
		public HostedTestFramework(Xunit.Abstractions.IMessageSink messageSink) : base(messageSink) { WebUtilsTests.EnsureHosted(); }
	}
}
