using System;
using TELLAVEL.JSON;
using System.ComponentModel;

namespace TELLAVEL.Turbo
{
	/// <summary>
	/// Implements an dual href (used for <see cref="IBaseControl.Navigate"/>).
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class DualHref : IJsonCompatible, IJsonSerializable, IJsonDeserializable, ICloneable
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public DualHref()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public DualHref(DualHref source)
		{
			// The copy constructor copies only the two strings, so a clone shares nothing mutable
			// with its source.
			Default = source.Default;
			JSEnabled = source.JSEnabled;
		}

		/// <summary>
		/// Gets/Sets normal href.
		/// </summary>
		[DefaultValue(null)]
		[NotifyParentProperty(true)]
		public string Default
		{get; set;}

		/// <summary>
		/// Gets/Sets or href to use when JS is enabled.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(null)]
		public string JSEnabled
		{get; set;}

		/// <summary>
		/// Returns <c>true</c> if this instance is empty.
		/// </summary>
		public bool IsEmpty
		{
			// Null and "" count the same, so an href made of empty strings is treated as empty and
			// not dirty.
			get {return string.IsNullOrEmpty(Default) && string.IsNullOrEmpty(JSEnabled);}
		}

		/// <summary>
		/// Clones object.
		/// </summary>
		public object Clone()
		{
			return new DualHref(this);
		}

		#region IJsonCompatible Members

		/// <summary>
		/// Returns <c>true</c> if this instance is dirty.
		/// </summary>
		public bool IsDirty
		{
			// Only a non-empty href counts as dirty, so empty values are left out of serialized
			// output.
			get {return !IsEmpty;}
		}

		/// <summary>
		/// Serializes to JSON.
		/// </summary>
		public void Serialize(JsonWriter jw)
		{
			// Only JSEnabled is written, and Deserialize reads only that value, so Default is not
			// carried through JSON.
			jw.Value(JSEnabled);
		}

		/// <summary>
		/// Used internally.
		/// </summary>
		void IJsonSerializable.SerializeContents(JsonWriter jw)
		{
		}

		/// <summary>
		/// Deserializes from JSON.
		/// </summary>
		public void Deserialize(IJsonReader jr)
		{
			// The incoming value must be a string or null; any other JSON type fails this cast.
			JSEnabled = (string)jr.Value;
		}

		/// <summary>
		/// Used internally.
		/// </summary>
		public void DeserializeContent(IJsonReader jr, string propShortName)
		{
		}

		#endregion
	}
}
