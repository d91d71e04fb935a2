/*
 * A list entry that can hold its own child items, belongs to a ListItemCollection owned by a list
 * control, and round-trips through compact JSON. Value and Text each fall back to the other while
 * unset, and their setters keep the owning collection's by-value and by-text lookup tables in
 * step. AddAttributes puts class, hidden style, disabled and custom attributes on a writer.
 * Serialization writes only what differs from the defaults under one-letter keys, recursing into
 * child items; deserialization reads the same keys back through the setters, so the lookup tables
 * update as items load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using TELLAVEL.DotNetUtils;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
    public class ListItem : BaseNestedComponent<ListItem, IListControl, ListItemCollection>, IJsonCompatible
    {
        #region members

        string _value = null;
        /// <summary>
        /// Backed by a case-insensitive StateBag, so attribute names differing only in case are one
        /// attribute; Style reads and writes the style attribute in this same collection.
        /// </summary>
        System.Web.UI.AttributeCollection _attributes = new System.Web.UI.AttributeCollection(new StateBag(true));
        string _text = null;
        ListItemCollection _items = null;

        #endregion

        public ListItem()
        {
            Visible = true;
            Enabled = true;

            // Every item gets its own child collection, with this item set as that collection's
            // owner.
            _items = new ListItemCollection();
            _items.Owner = this;
        }

        /// <summary>
        /// Copies the fields rather than the properties, so an unset text or value stays unset and
        /// keeps falling back. The copy starts with no owner, and the source's child items are
        /// added with AddRange to this item's own child collection.
        /// </summary>
        public ListItem(ListItem li)
            : this()
        {
            CssClass = li.CssClass;
            Enabled = li.Enabled;
            _text = li._text;
            _value = li._value;
            Visible = li.Visible;

            foreach (string key in li.Attributes.Keys)
                Attributes[key] = li.Attributes[key];

            _items.AddRange(li.Items);
        }

        #region properties

        [DefaultValue(""), Category("Behavior")]
        public string Value 
        {
            // Example: an item with only Text "Red" reports Value "Red"; with neither set, both
            // Value and Text return null.
            get
            {
                //value default is text
                if (_value == null)
                    return _text;
                return _value;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                // Keeps the owner's by-value index in step: the old key goes, if it still points to
                // this item, before the new one is stored. The same value on two items leaves the
                // last one indexed.
                if (_value != null && Owner != null && Owner.Items.FindByValue(_value) == this)
                    Owner.Items._itemsByValue.Remove(_value);

                _value = value;

                if (Owner != null)
                    Owner.Items._itemsByValue[_value] = this;
            }
        }

        [Category("Behavior")]
        public System.Web.UI.AttributeCollection Attributes
        {
            get
            {
                return _attributes;
            }
        }

        [Category("Appearance")]
        public CssStyleCollection Style
        {
            get { return _attributes.CssStyle; }
        }

        [Category("Appearance")]
        public string CssClass { get; set; }

        [DefaultValue(""), Category("Behavior")]
        public string Text 
        {
            get
            {
                //text default is value
                if (_text == null)
                    return _value;
                return _text;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                // Same index upkeep as Value, on the by-text table.
                if (_text != null && Owner != null && Owner.Items.FindByText(_text) == this)
                    Owner.Items._itemsByText.Remove(_text);

                _text = value;

                if (Owner != null)
                    Owner.Items._itemsByText[_text] = this;
            }
        }

        [DefaultValue(true), Category("Behavior")]
        public bool Visible { get; set; }

        [DefaultValue(true), Category("Behavior")]
        public bool Enabled { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ListItemCollection Items 
        {
            get
            {
                return _items;
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// The attributes apply to the next tag the writer begins, so this must run before
        /// RenderBeginTag.
        /// </summary>
        public void AddAttributes(HtmlTextWriter writer)
        { 
            if(!string.IsNullOrEmpty(CssClass))
                writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);

            if(!Visible)
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");

            if(!Enabled)
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");

            Attributes.AddAttributes(writer);
        }

        /// <summary>
        /// Returns Text, which falls back to Value, so it is null when neither is set.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }

        internal bool Selected { get; set; }
        #endregion

        #region IJsonSerializable 

        bool IJsonSerializable.IsDirty
        {
            get
            {
                // True exactly when SerializeContents would write at least one key, so an item
                // left in its default state writes nothing; each condition matches one of those
                // checks.
                return 
                    !Enabled ||
                    !Visible ||
                    Items.Count > 0 ||
                    !string.IsNullOrEmpty(Text) ||
                    !string.IsNullOrEmpty(Value) || _value != null ||
                    Style.Count > 0 || 
                    Attributes.Count > 0 ||
                    !string.IsNullOrEmpty(CssClass);
            }
        }

        void IJsonSerializable.Serialize(JsonWriter jw)
        {
            ((IJsonSerializable)this).SerializeObject(jw);
        }

        void IJsonSerializable.SerializeContents(JsonWriter jw)
        {
            if (!Enabled)
            {
                jw.PropertyName("E");
                jw.Value(Enabled);
            }

            if (!Visible)
            {
                jw.PropertyName("L");
                jw.Value(Visible);
            }

            if (Items.Count > 0)
            {
                jw.PropertyName("I");
                jw.StartArray();

                foreach (ListItem item in Items)
                    ((IJsonSerializable)item).Serialize(jw);

                jw.EndArray();
            }

            // Text may be the fallback from Value, so an item with only a value writes it under
            // both T and V and reads it back with both set explicitly.
            if (!string.IsNullOrEmpty(Text))
            {
                jw.PropertyName("T");
                jw.Value(Text);
            }

            // A derived Value (taken from the text) is written as V too, so it comes back as an
            // explicit value; an empty value set on purpose is written too, else it comes back as the text.
            if (!string.IsNullOrEmpty(Value) || _value != null)
            {
                jw.PropertyName("V");
                jw.Value(Value);
            }

            if (!string.IsNullOrEmpty(CssClass))
            {
                jw.PropertyName("C");
                jw.Value(CssClass);
            }

            if (Style.Count > 0)
            {
                jw.PropertyName("S");
                jw.Value(Style.Value);
            }

            if (Attributes.Count > 0)
            {
                jw.PropertyName("A");
                jw.StartObject();

                foreach (string key in Attributes.Keys)
                {
                    jw.PropertyName(key);
                    jw.Value(Attributes[key]);
                }

                jw.EndObject();
            }
        }

        void IJsonDeserializable.Deserialize(IJsonReader jr)
        {
            ((IJsonDeserializable)this).DeserializeObject(jr);
        }

        /// <summary>
        /// Each key goes through the public setters, so T and V also update the owner's lookup
        /// tables; keys not listed fall through with no effect here.
        /// </summary>
        void IJsonDeserializable.DeserializeContent(IJsonReader jr, string propShortName)
        {
            switch (propShortName)
            {
                case "E":
                    // Values are taken from jr.Value by direct cast, so a JSON value of another
                    // type throws InvalidCastException.
                    Enabled = (Boolean)jr.Value;
                    break;
                case "L":
                    Visible = (Boolean)jr.Value;
                    break;
                case "I":
                    // After StartArray, Read moves to the first child; each child deserializes
                    // itself and the Read after Add moves past it, until EndArray. Existing
                    // children are cleared first, so the array replaces them.
                    if (jr.TokenType != JsonToken.StartArray)
                        throw new Exception();

                    jr.Read();
                    Items.Clear();
                    while (jr.TokenType != JsonToken.EndArray)
                    {
                        var li = new ListItem();
                        ((IJsonDeserializable)li).Deserialize(jr);
                        Items.Add(li);
                        jr.Read();
                    }
                    break;
                case "T":
                    Text = (String)jr.Value;
                    break;
                case "V":
                    Value = (String)jr.Value;
                    break;
                case "C":
                    CssClass = (String)jr.Value;
                    break;
                case "S":
                    Style.Value = (String)jr.Value;
                    break;
                case "A":
                    // Attributes arrive as a name token and then a value token, two Reads per
                    // pair, until EndObject; existing attributes are cleared first.
                    if (jr.TokenType != JsonToken.StartObject)
                        throw new Exception();

                    jr.Read();
                    Attributes.Clear();
                    while (jr.TokenType != JsonToken.EndObject)
                    {
                        string key = (String)jr.Value;
                        jr.Read();
                        string value = (String)jr.Value;
                        jr.Read();

                        Attributes[key] = value;
                    }
                    break;
            }
        }
        #endregion
    }
}
