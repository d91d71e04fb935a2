using System;

namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// An entry of a repeater that an event is about: the one added, updated or deleted on the
	/// client, or the one a CreateEntry handler makes.
	/// </summary>
	public class RepeaterItemEventArgs : EventArgs
	{
		public object Entry { get; set; }
	}
}
