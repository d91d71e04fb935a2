/*
 * Carries suggestion strings out as JSON: Serialize hands off to SerializeArray, while
 * SerializeContents writes each string, in order, as one value.
 */
using System;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
    public class SuggestionResult : IJsonSerializable
    {
        public String[] Suggestions { get; set; }

        #region IJsonSerializable Members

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
            // Suggestions must be set before serializing, since a null array makes this foreach
            // throw.
            foreach (String s in this.Suggestions)
                jw.Value(s);
        }

        #endregion
    }
}
