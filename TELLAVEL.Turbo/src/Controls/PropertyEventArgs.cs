using System;

namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// Asks a handler for a property's value on an entity.
	/// </summary>
	public class PropertyEventArgs : EventArgs
	{
		public PropertyEventArgs(object entity)
		{
			Entity = entity;
		}

		public object Entity { get; private set; }

		public object Result { get; set; }
	}
}
