using System;
using System.Web.UI;

namespace TELLAVEL.Turbo
{
	/// <summary>
	/// Implements <see cref="BaseCommandControl.Bind"/> wrapper.
	/// </summary>
	public class BindEventArgs : EventArgs
	{
		/// <summary>
		/// Both values are fixed at construction, and the args expose no setters.
		/// </summary>
		private Control _container;
		private object _dataEntry;

		/// <summary>
		/// Constructor.
		/// </summary>
		public BindEventArgs(Control container, object dataEntry)
		{
			_container = container;
			_dataEntry = dataEntry;
		}

		/// <summary>
		/// Gets parent container.
		/// </summary>
		public Control Container
		{get {return _container;}}

		/// <summary>
		/// Gets data entry.
		/// </summary>
		public object DataEntry
		{get {return _dataEntry;}}
	}
}
