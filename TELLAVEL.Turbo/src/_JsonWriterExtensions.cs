/*
 * Writes an object as JSON limited to chosen properties, recursing through nested PropertyPair
 * lists. Null becomes JSON null, and with no properties the object is written as a single value.
 * An enumerable becomes an array whose items reuse the same property list. Any other object
 * becomes a JSON object with one member per pair, named by JSONProperty and filled from Eval of
 * ObjectProperty using that pair's Children.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TELLAVEL.DotNetUtils;
using TELLAVEL.JSON;
using TELLAVEL.Turbo.Controls;
namespace TELLAVEL.Turbo
{
    public static class _JsonWriterExtensions
    {
        public static void Serialize(this JsonWriter This, object obj, IEnumerable<PropertyPair> properties)
        {
            if (obj == null)
            {
                This.Null();
            }
            else if (properties.Any())
            {
                // Checked before the object branch, so a collection's items, not the collection,
                // are given the properties.
                if (obj is IEnumerable)
                {
                    This.StartArray();
                    foreach (var item in ((IEnumerable)obj))
                    {
                        This.Serialize(item, properties);
                    }
                    This.EndArray();
                }
                else
                {
                    This.StartObject();
                    foreach (var pp in properties)
                    {
                        This.PropertyName(pp.JSONProperty);
                        This.Serialize(obj.Eval(pp.ObjectProperty), pp.Children);
                    }
                    This.EndObject();
                }
            }
            else
            {
                This.Value(obj);
            }
        }
    }
}
