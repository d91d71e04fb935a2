using TELLAVEL.DotNetUtils;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
    public class RepeaterGroupingCollection : VList<RepeaterGrouping>, IJsonCompatible
    {
        /// <summary>
        /// Any grouping at all counts as a change; an empty collection is never dirty.
        /// </summary>
        public bool IsDirty { get { return Count > 0; } }

        #region IJsonCompatible Members

        public void Serialize(JsonWriter jw)
        {
            this.SerializeArray(jw);
        }

        /// <summary>
        /// Empty because the collection is written as an array, not as an object with properties.
        /// </summary>
        public void SerializeContents(JsonWriter jw)
        {
        }

        public void Deserialize(TELLAVEL.JSON.IJsonReader jr)
        {
            this.DeserializeArray(jr);
        }

        public void DeserializeContent(IJsonReader jr, string propShortName)
        {
        }

        #endregion
    }
}
