/*
 * Binding that adds a list of PropertyBinding entries to the base binding, so one control can bind
 * its main value and several of its properties. Anything is true when the base binding or any
 * property binding reports something set. In JSON the property bindings go under "P" as an array,
 * which is written only when the list is non-empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI.Design;
using System.Linq.Expressions;

using TELLAVEL.JSON;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo
{
    public class FieldBinding : BaseBinding
    {
        #region Local fields

        private List<PropertyBinding> _properties = new List<PropertyBinding>();

        #endregion

        #region Overriden members

        public override bool Anything
        {
            get
            {
                // The property bindings are checked only when the base binding has nothing set.
                return base.Anything ? true : Properties.Any(pb => pb.Anything);
            }
        }

        #endregion
        #region Public properties

        [Browsable(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
        public List<PropertyBinding> Properties { get { return _properties; } }

        #endregion

        #region JSON
        public override void SerializeContents(JsonWriter jw)
        {
            base.SerializeContents(jw);
            if (Properties.Count > 0)
            {
                jw.PropertyName("P");
                jw.StartArray();
                foreach (PropertyBinding pb in Properties)
                    pb.Serialize(jw);
                jw.EndArray();
            }
        }

        public override void DeserializeContent(IJsonReader jr, string propShortName)
        {
            switch (propShortName)
            {
                case "P":
                    // Clearing first makes deserialization replace the list instead of appending
                    // to it.
                    Properties.Clear();
                    jr.Read(JsonToken.StartArray);
                    while (jr.TokenType != JsonToken.EndArray)
                    {
                        PropertyBinding pb = new PropertyBinding();
                        pb.Deserialize(jr);
                        Properties.Add(pb);
                        // Moves past the element just read, to the next element or to the end of
                        // the array.
                        jr.Read();
                    }
                    break;
                // Any other short name is handled by the base binding.
                default: base.DeserializeContent(jr, propShortName); break;
            }
        }

        #endregion
    }
}
