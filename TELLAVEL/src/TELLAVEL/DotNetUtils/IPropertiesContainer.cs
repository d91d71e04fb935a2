using System;

namespace TELLAVEL.DotNetUtils
{
	/// <summary>
	/// An object that gives and takes its property values by name, in place of reflection.
	/// </summary>
	public interface IPropertiesContainer
	{
		object GetValue(string name);
		void SetValue(string name, object value);
	}

	/// <summary>
	/// Reads and writes named values of a T from outside it.
	/// </summary>
	public interface IPropertiesAccessor<T>
	{
		object GetValue(T t, string fieldName);
		void SetValue(T t, string fieldName, object value);
	}
}
