/*
 * Holds repeater entries as IPropertiesContainer objects and converts them to and from JSON. The
 * conversion follows the repeater's Fields tree of PropertyPair nodes, each mapping an object
 * property name to a JSON property name. Serialization and deserialization walk the same tree
 * recursively, so nested pairs become nested JSON objects. Collections are written as arrays, but
 * reading an array back throws. GetValue follows a dotted path through nested containers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Web.UI;
using System.Drawing.Design;

using TELLAVEL.DotNetUtils;
using TELLAVEL.Web.Utils;
using TELLAVEL.Win.Utils.Design;
using TELLAVEL.JSON;
using System.Linq.Expressions;

namespace TELLAVEL.Turbo.Controls
{
    public class PCRepeaterEntries : BaseRepeaterEntries<IPropertiesContainer>
    {
        public PCRepeaterEntries()
        {
        }

        public PCRepeaterEntries(PCRepeaterEntries source)
            : base(source)
        {
        }

        public override object Clone()
        {
            return new PCRepeaterEntries(this);
        }

        /// <summary>
        /// Every segment except the last selects a nested container, and the last segment is read
        /// from the container reached. For example, "Address.City" on entry 2 reads Address from
        /// this[2] and then City from that container. A null container part-way returns null. Empty
        /// segments are dropped, so "A..B" behaves like "A.B".
        /// </summary>
        public override object GetValue(int iEntry, string propertyPath)
        {
            string[] properties = propertyPath.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
            IPropertiesContainer current = this[iEntry];

            for (int i = 0; i < properties.Length - 1; i++)
            {
                current = (IPropertiesContainer)current.GetValue(properties[i]);
                if (current == null)
                    return null;
            }
            return current.GetValue(properties[properties.Length - 1]);
        }

        protected override void DoSerializeEntry(JsonWriter jw, IPropertiesContainer entry)
        {
            DoSerializeEntry_Recursive(jw, entry, Repeater.Fields);
        }

        private void DoSerializeEntry_Recursive(JsonWriter jw, IPropertiesContainer entry, ICollection<PropertyPair> fields)
        {
            jw.StartObject();
            foreach (PropertyPair propertyPair in fields)
            {
                object value;
                // A Resolve handler on the pair takes precedence over reading ObjectProperty from
                // the entry.
                if (!propertyPair.TryResolve(entry, out value))
                    value = entry.GetValue(propertyPair.ObjectProperty);

                // A string is IEnumerable of its characters, so it is excluded here and written as
                // a single value instead of an array.
                IEnumerable collection = value is string ? null : value as IEnumerable;
                jw.PropertyName(propertyPair.JSONProperty);
                if (collection == null)
                {
                    // A null value is written as a plain value even when the pair has children.
                    if (propertyPair.Children.Count == 0 || value == null)
                        jw.Value(value);
                    else
                        DoSerializeEntry_Recursive(jw, (IPropertiesContainer)value, propertyPair.Children);
                }
                else
                {
                    jw.StartArray();
                    // Items are written as plain values when the pair has no children, and
                    // otherwise each item is written as a nested object using the child pairs.
                    if (propertyPair.Children.Count == 0)
                        foreach (object item in collection)
                            jw.Value(item);
                    else
                        foreach (IPropertiesContainer sub_entry in collection)
                            DoSerializeEntry_Recursive(jw, sub_entry, propertyPair.Children);
                    jw.EndArray();
                }
            }
            jw.EndObject();
        }

        protected override void DoDeserializeEntry(IJsonReader jr, IPropertiesContainer entry)
        {
            DoDeserializeEntry_Recursive(jr, entry, Repeater.Fields);
        }
        private void DoDeserializeEntry_Recursive(IJsonReader jr, IPropertiesContainer entry, ICollection<PropertyPair> fields)
        {
            // Each loop pass reads a property name, moves to its value, handles that value, and
            // then advances to the next name or to the closing brace.
            jr.Read(JsonToken.StartObject);
            while (jr.TokenType != JsonToken.EndObject)
            {
                string propShortName = (string)jr.Value;
                jr.Read(JsonToken.PropertyName);

                // LINQ First throws InvalidOperationException when no field has this JSON name, so
                // any unknown property in the input aborts deserialization.
                PropertyPair pp = fields.First(o => string.Equals(o.JSONProperty, propShortName));
                // Array values are not supported here and raise TurboJsonException.
                if (jr.TokenType != JsonToken.StartArray)
                {
                    // A nested object is read into the existing child container taken from the
                    // entry; no new container is created.
                    if (pp.Children.Count == 0)
                    {
                        entry.SetValue(pp.ObjectProperty, jr.Value);
                    }
                    else
                        DoDeserializeEntry_Recursive(jr, (IPropertiesContainer)entry.GetValue(pp.ObjectProperty), pp.Children);
                }
                else
                    throw new TurboJsonException("Unable to deserialize an array in JSON input. A manual deserialized has to be used.");
                jr.Read();
            }
            // Confirms that the reader stopped on the closing brace of this object.
            jr.Expect(JsonToken.EndObject);
        }
    }
}
