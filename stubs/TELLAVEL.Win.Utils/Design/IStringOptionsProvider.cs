// Stand-in for the maker's design-time library TELLAVEL.Win.Utils, written from 003's callers.
using System;
using System.ComponentModel;

namespace TELLAVEL.Win.Utils.Design
{
	/// <summary>
	/// Supplies the options that <see cref="StringCollectionEditor{P}"/> offers for the edited property.
	/// </summary>
	public interface IStringOptionsProvider
	{
		StringOptions GetOptions(ITypeDescriptorContext context, IServiceProvider provider);
	}
}
