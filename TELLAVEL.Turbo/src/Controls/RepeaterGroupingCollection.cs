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
        /// The array's items: each grouping's expression (E), En false when disabled, and its header
        /// (H) and footer (F) templates, which the client groups by.
        /// </summary>
        public void SerializeContents(JsonWriter jw)
        {
            foreach (var g in this)
            {
                jw.StartObject();
                jw.PropertyName("E"); jw.Value(g.Expression);
                if (!g.Enabled) { jw.PropertyName("En"); jw.Value(false); }
                jw.PropertyName("H"); jw.Value(g.Header);
                jw.PropertyName("F"); jw.Value(g.Footer);
                jw.EndObject();
            }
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
