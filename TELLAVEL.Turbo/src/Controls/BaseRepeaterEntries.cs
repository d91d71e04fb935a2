/*
 * Holds a repeater's entries as a list and moves them to and from JSON. Serialize and Deserialize
 * hand the whole list to the array helpers. SerializeContents and DeserializeContent work on one
 * entry at a time. When the resolved Repeater has Fields, each entry goes through the abstract
 * DoSerializeEntry and DoDeserializeEntry; otherwise it goes through the repeater's OnSerialize
 * and OnDeserialize handlers. Subclasses supply Clone, GetValue and the two per-entry methods.
 */
using System.Collections.Generic;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
    public abstract class BaseRepeaterEntries<T> : List<T>, IRepeaterEntries
    {
        private RepeaterValue _owner;
        private Repeater _repeater;

        public BaseRepeaterEntries()
            : base()
        {
        }

        /// <summary>
        /// Copies the source's entry references into the new list; the entries themselves are
        /// shared with the source, not cloned.
        /// </summary>
        public BaseRepeaterEntries(BaseRepeaterEntries<T> source)
            : base()
        {
            AddRange(source);
        }

        public abstract object Clone();

        public RepeaterValue Owner
        {
            set { _owner = value; }
        }

        /// <summary>
        /// A repeater set here directly takes precedence; otherwise this falls back to the owner
        /// value's _owner, and it is null when neither has been set.
        /// </summary>
        public Repeater Repeater
        {
            get
            {
                if (_repeater != null) { return _repeater; }
                if (_owner != null) { return _owner._owner; }
                return null;
            }
            set { _repeater = value; }
        }

        public bool IsDirty
        {
            get { return true; }
        }

        public void Serialize(JsonWriter jw)
        {
            this.SerializeArray(jw);
        }

        public void SerializeContents(JsonWriter jw)
        {
            if (Repeater.Fields.Count > 0)
            {
                foreach (T e in this)
                {
                    // The nulls that fill the gap before loaded entries are written as nulls.
                    if (e == null) jw.Value((object)null); else DoSerializeEntry(jw, e);
                }
            }
            else
            {
                // One args object serves every entry and only Entry changes between handler calls,
                // so a handler that keeps the args will later see the last entry.
                var args = new SerializeEventArgs(jw, null);
                foreach (var e in this)
                {
                    args.Entry = e;
                    Repeater.OnSerialize(args);
                }
            }
        }

        public void Deserialize(IJsonReader jr)
        {
            this.DeserializeArray(jr);
        }

        public void DeserializeContent(IJsonReader jr, string propShortName)
        {
            // The new entry starts as the repeater's empty entry, is filled from the reader and is
            // appended only after filling.
            T newEntry = (T)Repeater.GetEmptyEntry();
            if (Repeater.Fields.Count > 0)
            {
                DoDeserializeEntry(jr, newEntry);
            }
            else
            {
                var args = new DeserializeEventArgs(jr, newEntry);
                Repeater.OnDeserialize(args);
            }
            Add(newEntry);
        }

        public abstract object GetValue(int iEntry, string propertyPath);

        protected abstract void DoSerializeEntry(JsonWriter jw, T entry);

        protected abstract void DoDeserializeEntry(IJsonReader jr, T entry);
    }
}
