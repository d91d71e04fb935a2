// Stand-in for the maker's design-time library TELLAVEL.Win.Utils, written from 003's callers.
using System;
using System.ComponentModel;

namespace TELLAVEL.Win.Utils.Design
{
	/// <summary>
	/// Offers no options: any string may be typed in, duplicates included.
	/// </summary>
	public class DefaultStringOptionsProvider : IStringOptionsProvider
	{
		public StringOptions GetOptions(ITypeDescriptorContext context, IServiceProvider provider)
		{
			return new StringOptions();
		}
	}
}
