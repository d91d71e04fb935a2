/*
 * Holds a Repeater's paging state: the entries, the total entry count, an optional visible count
 * and the index of the first entry shown. It exchanges this state with the client as JSON under
 * the keys N, V, F and E. Entries defaults to a PCRepeaterEntries, and each assigned Entries
 * object gets this value as its owner; the copy constructor clones the entries. NumEntries never
 * reports fewer than the entries actually held.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Linq;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
    public class RepeaterValue : IJsonCompatible, ICloneable
    {
        #region members

        internal Repeater _owner;
        IRepeaterEntries _entries;
        int _numEntries = 0;
        #endregion

        public RepeaterValue()
        {
            Entries = new PCRepeaterEntries();
        }

        public RepeaterValue(RepeaterValue v)
        {
            Entries = (IRepeaterEntries)((ICloneable)v.Entries).Clone();
            FirstIndex = v.FirstIndex;
            // Set after FirstIndex, so the copied index passes through the same clamp in the
            // NumEntries setter.
            NumEntries = v.NumEntries;
            NumVisibleEntries = v.NumVisibleEntries;
        }

        #region properties
        [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public IRepeaterEntries Entries { get { return _entries; } set { _entries = value; _entries.Owner = this; } }

        public int NumEntries 
        { 
            get
            {
                return Math.Max(Entries.Count, _numEntries);
            }
            set
            {
                _numEntries = value;
                // Pulls FirstIndex down so the held entries fit: with 3 entries, FirstIndex 10 and
                // a value of 8, FirstIndex becomes 5.
                FirstIndex = Math.Min(FirstIndex, value - Entries.Count);
            }
        }

        public int? NumVisibleEntries { get; set; }
        public int FirstIndex { get; set; }
        #endregion

        #region ICloneable

        public object Clone()
        {
            return new RepeaterValue(this);
        }
        #endregion

        #region IJsonSerializable 

        public bool IsDirty
        {
            get
            {
                return true; //there are always Entries at the least.
            }
        }

        public void Serialize(JsonWriter jw)
        {
            ((IJsonSerializable)this).SerializeObject(jw);
        }
        public void SerializeContents(JsonWriter jw)
        {
            //Can't skip on 0 as the client needs to know how to show No Records
            jw.PropertyName("N");
            jw.Value(NumEntries);

            // V is written only when a visible count is set.
            if (NumVisibleEntries != null)
            {
                jw.PropertyName("V");
                jw.Value((object)NumVisibleEntries);
            }

            jw.PropertyName("F");
            jw.Value(FirstIndex);

            jw.PropertyName("E");
            jw.Value(Entries);
        }

        public void Deserialize(IJsonReader jr)
        {
            ((IJsonDeserializable)this).DeserializeObject(jr);
        }
        public void DeserializeContent(IJsonReader jr, string propShortName)
        {
            switch (propShortName)
            {
                case "N":
                    // The boxed value is unboxed as long and then narrowed to int, because
                    // unboxing a boxed long straight to int would throw. N goes through its setter
                    // and clamps the current FirstIndex; F, written after N, then replaces it.
                    NumEntries = (int)(long)jr.Value;
                    break;
                case "F":
                    FirstIndex = (int)(long)jr.Value;
                    break;
                case "E":
                    ((IJsonDeserializable)Entries).Deserialize(jr);
                    break;
            }
        }

        #endregion
    }
}
