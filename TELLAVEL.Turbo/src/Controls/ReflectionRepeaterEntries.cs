/*
 * Reads and writes repeater entries of any object type by property paths. GetValue evaluates a
 * path on one entry, while the serialize and deserialize pair walk the repeater's Fields tree,
 * writing each mapped property under its short JSON name or storing incoming values back into the
 * object. PropertyPair children become nested JSON objects, and enumerable values become arrays on
 * output only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELLAVEL.JSON;
using TELLAVEL.DotNetUtils;
using System.Collections;

namespace TELLAVEL.Turbo.Controls
{
  public class ReflectionRepeaterEntries : BaseRepeaterEntries<object>
  {
    // *********************************************************************
    //  ReflectionRepeaterEntries
    //
    /// <summary>
    /// Initializes a new instance of ReflectionRepeaterEntries class.
    /// </summary>
    /// ********************************************************************/
    public ReflectionRepeaterEntries() {}

    public ReflectionRepeaterEntries(ReflectionRepeaterEntries source)
      : base(source) { }


    public override object Clone()
    {
      // Copies through the copy constructor, so the clone is still a ReflectionRepeaterEntries.
      return new ReflectionRepeaterEntries(this);
    }


    // *********************************************************************
    //  GetValue
    //
    /// <summary>
    /// Returns the value of the specified property by going trough entries collection
    /// </summary>
    /// ********************************************************************/
    public override object GetValue(int iEntry,string propertyPath)
    {
      return this[iEntry].Eval(propertyPath);

    }

    protected override void DoSerializeEntry(JsonWriter jw, object entry)
    {
      DoSerializeEntry_Recursive(jw, entry, Repeater.Fields);
    }


    private void DoSerializeEntry_Recursive(JsonWriter jw, object entry, ICollection<PropertyPair> fields)
    {
      jw.StartObject();

      object value;
      IEnumerable asEnumerable;

      foreach (PropertyPair pp in fields)
      {
        // A pair that cannot resolve the value itself falls back to evaluating its ObjectProperty
        // path on the entry.
        if (!pp.TryResolve(entry, out value))
        {
          value = entry.Eval(pp.ObjectProperty);
        }

        // Strings implement IEnumerable, so they are excluded here and written as one value rather
        // than as an array of characters.
        asEnumerable = (value is string) ? null : value as IEnumerable;

        jw.PropertyName(pp.JSONProperty);

        if (asEnumerable == null)
        {
          // A null value is written as JSON null even when the pair has children.
          if (pp.Children.Count == 0 || value == null)
          {
            jw.Value(value);
          }
          else
          {
            DoSerializeEntry_Recursive(jw, value, pp.Children);
          }
        }
        else
        {
          jw.StartArray();

          // Without children each item is written as a plain value; with children each item
          // becomes an object built from those children.
          if (pp.Children.Count == 0)
          {
            foreach (object item in asEnumerable)
            {
              jw.Value(item);
            }
          }
          else
          {
            foreach (object item in asEnumerable)
            {
              DoSerializeEntry_Recursive(jw, item, pp.Children);
            }
          }

          jw.EndArray();
        }

      }

      jw.EndObject();
    }

    protected override void DoDeserializeEntry(IJsonReader jr, object entry)
    {
      DoDeserializeEntry_Recursive(jr, entry, Repeater.Fields);
    }


    private void DoDeserializeEntry_Recursive(IJsonReader jr, object entry, ICollection<PropertyPair> fields)
    {
      jr.Read(JsonToken.StartObject);

      while (jr.TokenType != JsonToken.EndObject)
      {
        string propShortName = (string)jr.Value;
        jr.Read(JsonToken.PropertyName);

        // First throws if no field maps to the incoming short name, so the JSON may only hold
        // names known to Repeater.Fields.
        PropertyPair pp = fields.First(p => string.Equals(p.JSONProperty, propShortName));

        if (jr.TokenType != JsonToken.StartArray)
        {

          if (pp.Children.Count == 0)
          {
            entry.Store(pp.ObjectProperty, jr.Value);
          }
          else
          {
            // Nested objects are filled in place: the existing child object is read with Eval, and
            // its own fields are stored into it.
            DoDeserializeEntry_Recursive(jr, entry.Eval(pp.ObjectProperty), pp.Children);
          }
        }
        else
        {
          throw new TurboJsonException("Unable to deserialize an array in JSON input. A manual deserialized has to be used.");

        }

        // Moves past the value to the next property name or to the closing EndObject.
        jr.Read();
      }

      jr.Expect(JsonToken.EndObject);
    }
  }
}
