namespace TELLAVEL.DotNetUtils
{
#region "using"

using System;
using System.Resources;
using System.Reflection;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Linq;

#endregion

    public static class _InclusionModeExtensions
    {
        public static bool IsIncluded<T>(this InclusionMode imThis, IEnumerable<T> list, T item)
        {
            // object.Equals calls the item's own Equals, and null matches null.
            return IsIncluded<T>(imThis, list, t => object.Equals(t, item));
        }

        public static bool IsIncluded<T>(this InclusionMode imThis, IEnumerable<T> list, Predicate<T> comparer)
        {
            // A null list behaves like an empty one, so nothing matches.
            if (list != null)
            {
                foreach (T t in list)
                {
                    // The first match decides: OnlyIncluded gives true, AllExceptExcluded gives
                    // false.
                    if (comparer(t))
                        return imThis == InclusionMode.OnlyIncluded;
                }
            }
            // With no match, AllExceptExcluded gives true. A mode other than these two gives false
            // in both branches.
            return imThis == InclusionMode.AllExceptExcluded;
        }

        public static T[] GetActive<T>(this InclusionMode This, IEnumerable<T> list, IEnumerable<T> completeList)
        {
            List<T> active = new List<T>();
            switch (This)
            {
                case InclusionMode.OnlyIncluded:
                    // The list is returned as given, with its order and duplicates kept, and
                    // completeList is not consulted.
                    active.AddRange(list);
                    break;
                case InclusionMode.AllExceptExcluded:
                    // Keeps completeList order and drops every item equal to one in list. Each
                    // item scans the whole list, so cost grows with the product of both sizes.
                    // Example: complete {a, b, c} with list {b} gives {a, c}.
                    foreach (T item in completeList)
                    {
                        bool isExcluded = false;
                        foreach (T excluded in list)
                        {
                            if (object.Equals(item, excluded))
                            {
                                isExcluded = true;
                                break;
                            }
                        }
                        if (!isExcluded)
                        {
                            active.Add(item);
                        }
                    }
                    break;
            }
            // Any other mode returns an empty array.
            return active.ToArray();
        }
    }}
namespace TELLAVEL.DotNetUtils
{

#region "using"

using System;
using System.Resources;
using System.Reflection;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Linq;

#endregion


    public static class _ObjectExtensions
    {
        public static object Eval(this object oThis, string propertyPath)
        {
            string name = propertyPath;
            // Only the first segment is resolved per call; the rest of the path is handled by
            // recursing on the value found.
            int index = propertyPath.IndexOf(".");
            if (index != -1)
                name = propertyPath.Substring(0, index);
            object oRes = null;
            // A container's own GetValue takes precedence over reflection, and this applies again
            // at every level that is a container.
            if (oThis is IPropertiesContainer)
                oRes = ((IPropertiesContainer)oThis).GetValue(name);
            else
            {
                // Reflection finds public properties by exact, case-sensitive name.
                PropertyInfo pi = oThis.GetType().GetProperty(name);
                if (pi == null)
                    throw new ArgumentException("Property '" + name + "' not found.");
                oRes = pi.GetValue(oThis, new object[] { });
            }
            // A null value part way along ends the walk and returns null instead of throwing: for
            // "A.B.C" with A null the result is null.
            if (index == -1 || oRes == null)
                return oRes;
            else
                return Eval(oRes, propertyPath.Substring(index + 1));
        }

        public static void Store(this object This, string propertyPath, object value)
        {
            object objectOwner = This;
            // Everything before the last dot is resolved with Eval, so the same rules apply to
            // each step and only the last segment is assigned. For "A.B.C" the owner is
            // Eval("A.B") and the property is "C".
            int indexOfLastDot = propertyPath.LastIndexOf(".");
            string propertyName = propertyPath;
            if (indexOfLastDot != -1)
            {
                propertyName = propertyPath.Substring(indexOfLastDot + 1);
                string ownerPath = propertyPath.Substring(0, indexOfLastDot);
                objectOwner = Eval(This, ownerPath);
            }

            if (objectOwner is IPropertiesContainer)
                ((IPropertiesContainer)objectOwner).SetValue(propertyName, value);
            else
            {
                PropertyInfo pi = objectOwner.GetType().GetProperty(propertyName);
                if (pi == null)
                    throw new ArgumentException("Property '" + propertyName + "' not found.");
                // A value of another simple type is converted to the property's, e.g. a JSON
                // number (long) or a text to an int or an int?.
                if (value is IConvertible && !pi.PropertyType.IsInstanceOfType(value))
                    value = Convert.ChangeType(value, Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType);
                pi.SetValue(objectOwner, value, new object[] { });
            }
        }
    }
}
namespace TELLAVEL.DotNetUtils
{

#region "using"

using System;
using System.Resources;
using System.Reflection;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Linq;

#endregion
    public static class LongEx
    {
        public static bool TryParse(string s)
        {
            long x;
            return long.TryParse(s, out x);
        }

        public static long? Parse(string s)
        {
            long ret;
            // Same rules as int parsing over the 64-bit range; a value outside it gives null.
            if (long.TryParse(s, out ret))
                return ret;
            return null;
        }
    }
}
namespace TELLAVEL.DotNetUtils.Other
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // This class was auto-generated by the StronglyTypedResourceBuilder
    // class via a tool like ResGen or Visual Studio.
    // To add or remove a member, edit your .ResX file then rerun ResGen
    // with the /str option, or rebuild your VS project.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ExtensionsMIMEs
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ExtensionsMIMEs()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Created on first access and reused afterwards.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TELLAVEL.DotNetUtils.Other.ExtensionsMIMEs", typeof(ExtensionsMIMEs).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 601=application/cals-1840
        ///323=text/h323
        ///3gpp=video/3gpp
        ///intertrust=application/vnd.intertrust.digibox
        ///tex=application/x-tex
        ///tcl=application/x-tcl
        ///doc=application/msword
        ///rtf=application/rtf
        ///xdm=application/prs.xdm
        ///xdw=application/vnd.prs.xdw
        ///cxt=application/x-director
        ///rp=application/vnd.cloanto.rp9
        ///js=application/x-javascript
        ///dir=application/x-director
        ///xht=application/xhtml+xml
        ///xhtml=application/xhtml+xml
        ///dtd=application/xml-dtd
        ///ez2=application/vnd.ezpix-album
        ///ez3=application/vnd.ezpix-package
        ///es3=application/vnd.eszigno3+xml
        ///et3=application/vnd.eszigno3+xml .
        /// </summary>
        internal static string Mappings
        {
            get
            {
                // A null resourceCulture makes the lookup use the current UI culture.
                return ResourceManager.GetString("Mappings", resourceCulture);
            }
        }
    }
}
namespace TELLAVEL.DotNetUtils
{

#region "using"

using System;
using System.Resources;
using System.Reflection;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Linq;

#endregion

    /// <summary>
    /// A utiliy class for simple directory manipulations
    /// </summary>
    public static class DirectoryUtility
    {
        static char[] PossibleDelimiters = new char[] { '/', '\\' };

        private static char GetDelimiter(string path)
        {
            // Ends up true only when the path contains every delimiter, that is both '/' and '\'.
            bool containsAll = true;
            foreach (char d in PossibleDelimiters)
            {
                if (!path.Contains(d))
                    containsAll = false;
            }
            if (containsAll)
                throw new ArgumentException(string.Format("The path '{0}' contains more than one type of delimiters (ie., only '/' or '\\' - not both).", path));
            foreach (char d in PossibleDelimiters)
            {
                if (path.Contains(d))
                    return d;
            }
            // '\0' means the path has no delimiter, so CombinePath does not hold it against the
            // other parts.
            return '\0';
        }

        /// <summary>
        /// Combines paths using the delimiter they share and collapses duplicate
        /// delimiters.
        /// </summary>
        /// <param name="paths">List of path parts, which are to be combined.</param>
        /// <returns>Path combined from all paths.</returns>
        public static string CombinePath(params string[] paths)
        {
            if (paths.Length < 2)
                throw new ArgumentException("Path list has to contain at least 2 parameters.");
            //	1. Get delimiters for all paths
            char[] delimiters = new char[paths.Length];
            // Stays '\0' when no part contains a delimiter, and the parts are then joined by '/'.
            char totalDelimiter = '\0';
            for (int i = 0; i < paths.Length; i++)
            {
                // Null parts are skipped when finding the delimiter, and string.Join writes them
                // as empty strings.
                if (paths[i] != null)
                {
                    delimiters[i] = GetDelimiter(paths[i]);
                    if (delimiters[i] != '\0')
                    {
                        // The first part that contains a delimiter fixes it for the whole result;
                        // a later part using the other one throws.
                        if (totalDelimiter == '\0')
                            totalDelimiter = delimiters[i];
                        else if (totalDelimiter != delimiters[i])
                            throw new ArgumentException("Paths with differing delimiters can not be combined.");
                    }
                }
            }
            //	*. Join and remove other delimiters
            if (totalDelimiter == '\0')
                totalDelimiter = PossibleDelimiters[0];
            string res = string.Join(totalDelimiter.ToString(), paths);
            string duplicatePath = totalDelimiter.ToString() + totalDelimiter.ToString();
            // Searching from index 1 leaves the first character alone, so a leading pair such as
            // the start of "\\server\share" survives. The loop is needed because one Replace pass
            // shrinks "///" only to "//": CombinePath("a/", "/b") joins to "a///b", then becomes
            // "a//b", then "a/b".
            while (res.IndexOf(duplicatePath, 1, StringComparison.Ordinal) != -1)
            {
                res = res[0].ToString() + res.Substring(1).Replace(duplicatePath, totalDelimiter.ToString());
            }
            return res;
        }

        /// <summary>
        /// Matches each run of characters holding neither ':' nor '\'. A lone drive letter is
        /// followed by ':', fails the lookahead and is left out, so "C:\a\b" yields "a" and "b".
        /// '/' is not treated as a separator here.
        /// </summary>
        private static Regex rgxPath = new Regex(@"([^:\\]+)(?!:)");

        /// <summary>
        /// Ensures that the directory <paramref name="path"/> exists. If path doesn't exist the method creates it.
        /// </summary>
        /// <param name="path">Directiory, whose existence needs to be checked.</param>
        public static void EnsurePathExists(string path)
        {
            if (path == null)
                throw new ArgumentNullException("path");
            MatchCollection mc = rgxPath.Matches(path);
            //	check for drive root path...
            if (mc.Count == 0)
                return;
            //	*. Check paths and create missing ones...
            StringBuilder sbCurrentPath = new StringBuilder(path.Substring(0, mc[0].Index));
            // Whatever precedes the first match, "C:\" for "C:\a\b", is kept as is. Each pass adds
            // one segment plus '\', checking "C:\a\" and then "C:\a\b\", so parents are created
            // before their children.
            foreach (Match m in mc)
            {
                sbCurrentPath.Append(m.Value);
                sbCurrentPath.Append(@"\");
                if (!Directory.Exists(sbCurrentPath.ToString()))
                    Directory.CreateDirectory(sbCurrentPath.ToString());
            }
        }
    }
}
// A backport for frameworks before 4.0, whose mscorlib has no System.Tuple.
#if !NET40_OR_GREATER
namespace System {

	using TELLAVEL.DotNetUtils;

	/// <summary>
	/// Utility class for creating Tuple instances
	/// </summary>
	public static class Tuple {

		/// <summary>
		/// Create a new Tuple instance with the specified items
		/// </summary>
		/// <typeparam name="A">the type of the first item</typeparam>
		/// <typeparam name="B">the type of the second item</typeparam>
		/// <param name="item1">the first item</param>
		/// <param name="item2">the second item</param>
		/// <returns>the tuple instance</returns>
		public static Tuple<A, B> Create<A, B>(A item1, B item2) {
			return new Tuple<A, B>( item1, item2 );
		}

		/// <summary>
		/// Create a new Tuple instance with the specified items
		/// </summary>
		/// <typeparam name="A">the type of the first item</typeparam>
		/// <typeparam name="B">the type of the second item</typeparam>
		/// <typeparam name="C">the type of the third item</typeparam>
		/// <param name="item1">the first item</param>
		/// <param name="item2">the second item</param>
		/// <param name="item3">the third item</param>
		/// <returns>the tuple instance</returns>
		public static Tuple<A, B, C> Create<A, B, C>(A item1, B item2, C item3) {
			return new Tuple<A, B, C>( item1, item2, item3 );
		}

		/// <summary>
		/// Create a new Tuple instance with the specified items
		/// </summary>
		/// <typeparam name="A">the type of the first item</typeparam>
		/// <typeparam name="B">the type of the second item</typeparam>
		/// <typeparam name="C">the type of the third item</typeparam>
		/// <typeparam name="D">the type of the forth item</typeparam>
		/// <param name="item1">the first item</param>
		/// <param name="item2">the second item</param>
		/// <param name="item3">the third item</param>
		/// <param name="item4">the forth item</param>
		/// <returns>the tuple instance</returns>
		public static Tuple<A, B, C, D> Create<A, B, C, D>(A item1, B item2, C item3, D item4) {
			return new Tuple<A, B, C, D>( item1, item2, item3, item4 );
		}
	}


	/// <summary>
	/// A tuple of two items, which are compared using their Equals methods
	/// </summary>
	/// <typeparam name="A">The type of the first item</typeparam>
	/// <typeparam name="B">The type of the second item</typeparam>
	[Serializable]
	public class Tuple<A, B> {

		/// <summary>
		/// Only getters exist, so the items are fixed at construction and the hash changes only if
		/// an item's own hash does.
		/// </summary>
		private A _item1;
		private B _item2;

		/// <summary>
		/// Create a new Tuple instance with the specified items
		/// </summary>
		/// <param name="item1">the first item</param>
		/// <param name="item2">the second item</param>
		public Tuple(A item1, B item2) {
			_item1 = item1;
			_item2 = item2;
		}

		/// <summary>
		/// The Item1 property
		/// </summary>
		public A Item1 {
			get {
				return _item1;
			}
		}

		/// <summary>
		/// The Item2 property
		/// </summary>
		public B Item2 {
			get {
				return _item2;
			}
		}

		/// <summary>
		/// return the string representation of this object
		/// </summary>
		public override string ToString() {
			// A null item shows as empty, e.g. "a, ".
			return Item1 + ", " + Item2;
		}

		/// <summary>
		/// Object.Equals override
		/// </summary>
		public override bool Equals(Object obj) {
			return obj is Tuple<A, B> && Equals( _item1, ((Tuple<A, B>) obj)._item1 ) && Equals( _item2, ((Tuple<A, B>) obj)._item2 );
		}

		/// <summary>
		/// Equals override for strictly typed objects
		/// </summary>
		public bool Equals(Tuple<A, B> that) {
			if (that == null)
				return false;
			// The two-argument Equals here resolves to the static object.Equals, so two null items
			// count as equal and otherwise the item's own Equals decides.
			return Equals( this._item1, that._item1 ) && Equals( this._item2, that._item2 );
		}

		/// <summary>
		/// Object.GetHashCode override
		/// </summary>
		public override int GetHashCode() {
			// A null item contributes 0. Equal items give equal hashes, so equal tuples do too.
			return new FNVHash32().Hash( _item1 == null ? 0 : _item1.GetHashCode(), _item2 == null ? 0 : _item2.GetHashCode() );
		}
	}


	/// <summary>
	/// A tuple of three items, which are compared using their Equals methods
	/// </summary>
	/// <typeparam name="A">The type of the first item</typeparam>
	/// <typeparam name="B">The type of the second item</typeparam>
	/// <typeparam name="C">The type of the third item</typeparam>
	[Serializable]
	public class Tuple<A, B, C> : Tuple<A, B> {

		private C _item3;

		/// <summary>
		/// Create a new Tuple instance with the specified items
		/// </summary>
		/// <param name="item1">the first item</param>
		/// <param name="item2">the second item</param>
		/// <param name="item3">the third item</param>
		public Tuple(A item1, B item2, C item3) : base( item1, item2 ) {
			_item3 = item3;
		}

		/// <summary>
		/// The Item3 property
		/// </summary>
		public C Item3 {
			get {
				return _item3;
			}
		}

		/// <summary>
		/// return the string representation of this object
		/// </summary>
		public override string ToString() {
			return base.ToString() + ", " + Item3;
		}

		/// <summary>
		/// Object.Equals override
		/// </summary>
		public override bool Equals(Object obj) {
			return obj is Tuple<A, B, C> && base.Equals( (Tuple<A, B>) (Tuple<A, B, C>) obj ) && Equals( _item3, ((Tuple<A, B, C>) obj)._item3 );
		}

		/// <summary>
		/// Equals override for strictly typed objects
		/// </summary>
		public bool Equals(Tuple<A, B, C> that) {
			if (that == null)
				return false;
			return base.Equals( (Tuple<A, B>) that ) && Equals( this._item3, that._item3 );
		}

		/// <summary>
		/// Object.GetHashCode override
		/// </summary>
		public override int GetHashCode() {
			// The hash of the earlier items is combined with item 3's, one level per subclass.
			return new FNVHash32().Hash( base.GetHashCode(), _item3 == null ? 0 : _item3.GetHashCode() );
		}
	}


	/// <summary>
	/// A tuple of four items, which are compared using their Equals methods
	/// </summary>
	/// <typeparam name="A">The type of the first item</typeparam>
	/// <typeparam name="B">The type of the second item</typeparam>
	/// <typeparam name="C">The type of the third item</typeparam>
	/// <typeparam name="D">The type of the forth item</typeparam>
	[Serializable]
	public class Tuple<A, B, C, D> : Tuple<A, B, C> {

		private D _item4;

		/// <summary>
		/// Create a new Tuple instance with the specified items
		/// </summary>
		/// <param name="item1">the first item</param>
		/// <param name="item2">the second item</param>
		/// <param name="item3">the third item</param>
		/// <param name="item4">the forth item</param>
		public Tuple(A item1, B item2, C item3, D item4) : base( item1, item2, item3 ) {
			_item4 = item4;
		}

		/// <summary>
		/// The Item4 property
		/// </summary>
		public D Item4 {
			get {
				return _item4;
			}
		}

		/// <summary>
		/// return the string representation of this object
		/// </summary>
		public override string ToString() {
			return base.ToString() + ", " + Item4;
		}

		/// <summary>
		/// Object.Equals override
		/// </summary>
		public override bool Equals(Object obj) {
			return obj is Tuple<A, B, C, D> && base.Equals( (Tuple<A, B, C>) (Tuple<A, B, C, D>) obj ) && Equals( _item4, ((Tuple<A, B, C, D>) obj)._item4 );
		}

		/// <summary>
		/// Equals override for strictly typed objects
		/// </summary>
		public bool Equals(Tuple<A, B, C, D> that) {
			if (that == null)
				return false;
			return base.Equals( (Tuple<A, B, C>) that ) && Equals( this._item4, that._item4 );
		}

		/// <summary>
		/// Object.GetHashCode override
		/// </summary>
		public override int GetHashCode() {
			return new FNVHash32().Hash( base.GetHashCode(), _item4 == null ? 0 : _item4.GetHashCode() );
		}
	}
}
#endif
namespace TELLAVEL.DotNetUtils
{
    public static class IntEx
    {
        public static bool TryParse(string s)
        {
            int x;
            return int.TryParse(s, out x);
        }

        public static int? Parse(string s)
        {
            int ret;
            // int.TryParse uses the current culture and allows surrounding white space and a
            // leading sign but no group separators. "1,000", "2147483648", null and "" all give
            // null.
            if (int.TryParse(s, out ret))
                return ret;
            return null;
        }
    }
}
namespace TELLAVEL.DotNetUtils
{
    using System;

    public static class GuidEx
    {
        public static bool TryParse(string s)
        {
            try
            {
                // The constructor accepts several layouts, with or without hyphens and braces.
                // Null input and any other exception are caught and reported as false.
                new Guid(s);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static Guid? Parse(string s)
        {
            // Stays null on any failure.
            Guid? res = null;
            try
            {
                res = new Guid(s);
            }
            catch
            {
            }
            return res;
        }
    }
}
namespace TELLAVEL.DotNetUtils
{

#region "using"

using System;
using System.Resources;
using System.Reflection;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Linq;

#endregion


	/// <summary>
	/// MurmurHash2 is a very fast, non-cryptographic hash function with good
	/// distribution. It's not intended to be secure, but simply to have an
	/// excellent distribution and speed.
	/// </summary>
	public class MurmurHash2 : IHashGenerator<UInt32> {
		// 'm' and 'r' are mixing constants generated offline. They're not really 'magic', they just
		// happen to work well.
		private const uint m = 0x5bd1e995;
		private const int r = 24;


		/// <summary>
		/// The hash data will only be valid on little-endian machines.
		/// </summary>
		/// <param name="data">The bytes to hash.</param>
		public UInt32 Hash(byte[] data) {
			// Hashes are only comparable when made with the same seed; this overload always uses
			// this fixed one.
			return Hash( data, 0xc58f1a7b );
		}


		/// <param name="data">The bytes to hash.</param>
		/// <param name="seed">Use the output from another MurmurHash2 operation or just make one up</param>
		public unsafe UInt32 Hash(byte[] data, UInt32 seed) {
			// Initialize the hash to a 'random' value

			int length = data.Length;
			// An empty array hashes to 0 whatever seed is passed.
			if (length == 0)
				return 0;
			// The length is folded into the starting value, so it affects every result.
			UInt32 h = seed ^ (UInt32) length;

			// Mix 4 bytes at a time into the hash
			int remainingBytes = length & 3; // mod 4
			int numberOfLoops = length >> 2; // div 4

			// The empty-array check above must stay before this statement, because taking the
			// address of data[0] in an empty array throws.
			fixed (byte* firstByte = &(data[0])) {
				// Each block is read as one UInt32 in machine byte order, which is why results
				// depend on endianness.
				UInt32* realData = (UInt32*) firstByte;
				while (numberOfLoops != 0) {
					UInt32 k = *realData;
					k *= m;
					k ^= k >> r;
					k *= m;

					h *= m;
					h ^= k;
					numberOfLoops--;
					realData++;
				}
				// Handle the last few bytes of the input array
				switch (remainingBytes) {
					// Tail bytes land in bits 0-7, 8-15 and 16-23 of h before one more multiply;
					// with 3 bytes the first two come in as one 16-bit value and the third is
					// shifted up by 16.
					case 3:
						h ^= ((UInt16) (*realData));
						h ^= ((UInt32) (*(((Byte*) (realData)) + 2))) << 16;
						h *= m;
						break;
					case 2:
						h ^= ((UInt16) (*realData));
						h *= m;
						break;
					case 1:
						h ^= (Byte) (*realData);
						h *= m;
						break;
				}
			}
			// Do a few final mixes of the hash to ensure the last few
			// bytes are well-incorporated.
			h ^= h >> 13;
			h *= m;
			h ^= h >> 15;

			return h;
		}

	}
}
namespace TELLAVEL.DotNetUtils
{

#region "using"

using System;
using System.Resources;
using System.Reflection;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Linq;

#endregion
    public static class DecimalEx
    {
        public static bool TryParse(string s)
        {
            decimal x;
            return decimal.TryParse(s, out x);
        }

        public static decimal? Parse(string s)
        {
            decimal ret;
            // The current culture's separators apply, so whether "1,5" or "1.5" parses depends on
            // the thread culture.
            if (decimal.TryParse(s, out ret))
                return ret;
            return null;
        }
    }
}
namespace TELLAVEL.DotNetUtils.Other
{
    using System;
    using System.Collections.Generic;

    public static class Util
    {
        public static Dictionary<K, V> CreateDictionary<K, V>(Dictionary<K, V> orig, IEnumerable<KeyValuePair<K, V>> values)
        {
            // The new dictionary uses the default key comparer, not orig's.
            Dictionary<K, V> retVal = new Dictionary<K, V>();
            if (orig != null)
            {
                foreach (K key in orig.Keys)
                    retVal.Add(key, orig[key]);
            }
            foreach (KeyValuePair<K, V> pair in values)
            {
                // Add throws on a key already present, so values may not repeat a key from orig or
                // from itself.
                retVal.Add(pair.Key, pair.Value);
            }
            return retVal;
        }
    }
}
namespace TELLAVEL.DotNetUtils
{

#region "using"

using System;
using System.Resources;
using System.Reflection;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Linq;

#endregion
    /// <summary>
    /// A list of items together with the mode deciding which items are active.
    /// </summary>
    public class InclusionCollection<T>
    {
        /// <summary>
        /// Defalt INcludeMode for list
        /// </summary>
        /// 
        public InclusionMode Mode
        {
            get;
            set;
        }

        /// <summary>
        /// The list...
        /// </summary>
        public IEnumerable<T> List
        {
            get;
            set;
        }

        public IEnumerable<T> GetActive(IEnumerable<T> completeList)
        {
            // Mode decides whether List names the included items or the excluded ones.
            return Mode.GetActive<T>(List, completeList);
        }
    }
}
namespace TELLAVEL.DotNetUtils
{
    using System.Xml;
    public static class _XmlNodeExtensions
    {
        public static XmlElement AppendElement(this XmlNode This, string name, string innerText)
        {
            XmlElement elem = This.AppendElement(name);
            // Setting InnerText escapes markup characters, so the text is stored literally.
            elem.InnerText = innerText;
            return elem;
        }

        public static XmlElement AppendElement(this XmlNode This, string name)
        {
            // An XmlDocument has no OwnerDocument, so it creates the element itself.
            XmlElement elem = (This is XmlDocument ? (XmlDocument)This : This.OwnerDocument).CreateElement(name);
            This.AppendChild(elem);
            return elem;
        }

        public static XmlElement AppendClone(this XmlNode This, XmlElement source)
        {
            XmlElement elem = This.AppendElement(source.Name);
            // The inner markup is parsed again inside the target document, so the clone does not
            // depend on the source's document.
            elem.InnerXml = source.InnerXml;

            foreach (XmlAttribute attrOld in source.Attributes)
            {
                // Attributes are recreated from name and value in the target document, because
                // nodes from another document cannot be appended directly.
                XmlAttribute attrCopy = elem.OwnerDocument.CreateAttribute(attrOld.Name);
                attrCopy.Value = attrOld.Value;
                elem.Attributes.Append(attrCopy);
            }

            return elem;
        }

        /// <summary>
        /// Only nodes that have an attribute collection, such as elements, can take the new
        /// attribute.
        /// </summary>
        public static XmlAttribute AppendAttribute(this XmlNode This, string name, string value)
        {
            XmlAttribute attr = (This is XmlDocument ? (XmlDocument)This : This.OwnerDocument).CreateAttribute(name);
            attr.Value = value;
            This.Attributes.Append(attr);

            return attr;
        }
    }
}
