using System;
using System.ComponentModel;

namespace TELLAVEL.Turbo
{
	/// <summary>
	/// A script or style that a page includes: its content, and the URL that serves it when it is
	/// not combined into the page's own resource.
	/// </summary>
	public abstract class BaseInclude : IEquatable<BaseInclude>
	{
		protected BaseInclude()
		{
			Combine = true;
			Optimize = true;
		}

		/// <summary>
		/// Whether the content may be combined with the other includes into one resource.
		/// </summary>
		[DefaultValue(true)]
		public bool Combine { get; set; }

		/// <summary>
		/// Whether the content may be optimized (obfuscated) when the page optimizes.
		/// </summary>
		[DefaultValue(true)]
		public bool Optimize { get; set; }

		/// <summary>
		/// The browsers the include is for; null for all of them.
		/// </summary>
		[DefaultValue(null)]
		public BrowserType? BrowserType { get; set; }

		[Browsable(false)]
		public abstract string Content { get; }

		[Browsable(false)]
		public abstract IncludeType IncludeType { get; }

		public abstract string GetClientUrl();

		public abstract bool Equals(BaseInclude that);

		public override bool Equals(object obj)
		{
			return Equals(obj as BaseInclude);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public interface IScriptInclude
	{
	}

	public interface IStyleInclude
	{
	}
}
