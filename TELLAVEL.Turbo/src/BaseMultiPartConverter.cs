using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;

namespace TELLAVEL.Turbo
{
	/// <summary>
	/// Converts a comma-separated attribute into a list of T and a list back into that text.
	/// </summary>
	public abstract class BaseMultiPartConverter<T> : TypeConverter
	{
		protected abstract string CreateStringFromCollection(IList<T> value);

		protected abstract T CreateElementFromString(string part);

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(string) || destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Parts are trimmed and empty ones dropped, so "a, b,,c" gives a, b and c.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			var s = value as string;
			if (s == null)
				return base.ConvertFrom(context, culture, value);
			var list = new List<T>();
			foreach (var part in s.Split(','))
				if (part.Trim().Length > 0)
					list.Add(CreateElementFromString(part.Trim()));
			return list;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			var list = value as IList<T>;
			if (destinationType == typeof(string) && list != null)
				return CreateStringFromCollection(list);
			// Lets the page compiler write the list as code: new List<T>(new T[] { ... }).
			if (destinationType == typeof(InstanceDescriptor) && list != null)
				return new InstanceDescriptor(typeof(List<T>).GetConstructor(new[] { typeof(IEnumerable<T>) }), new object[] { new List<T>(list).ToArray() });
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
