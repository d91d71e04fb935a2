using System;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
    /// <summary>
    /// The text the client asks suggestions for, and the suggestions the handler gives; the
    /// suggestions go back to the client as a JSON array.
    /// </summary>
    public class SuggestionsEventArgs : EventArgs, IJsonSerializable
    {
        public SuggestionsEventArgs(String prefix)
        {
            Prefix = prefix;
            Result = new SuggestionResult { Suggestions = new String[0] };
        }

        public String Prefix { get; private set; }

        public SuggestionResult Result { get; private set; }

        #region IJsonSerializable Members

        public bool IsDirty
        {
            get { return true; }
        }

        public void Serialize(JsonWriter jw)
        {
            Result.Serialize(jw);
        }

        public void SerializeContents(JsonWriter jw)
        {
            Result.SerializeContents(jw);
        }

        #endregion
    }
}
