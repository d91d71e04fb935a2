/*
 * Command event data read from client JSON. "C" fills Command and "A" fills Argument, and any
 * other property name is ignored.
 */
using System;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
	public class RepeaterCommandEventArgs : EventArgs, IJsonDeserializable
	{
		public string Command { get; set; }
		public string Argument { get; set; }
		public void Deserialize(IJsonReader jr)
		{
			this.DeserializeObject(jr);
		}
		public void DeserializeContent(IJsonReader jr, string propShortName)
		{
			switch (propShortName)
			{
				case "C":
					Command = (string)jr.Value;
					break;
				case "A":
					Argument = (string)jr.Value;
					break;
			}
		}
	}
}
