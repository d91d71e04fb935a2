using System;
using System.ComponentModel;
using System.Linq;
using System.Web.UI;
using TELLAVEL.DotNetUtils;

namespace TELLAVEL.Turbo.Controls
{
    /// <summary>
    /// One level of a grouped repeater's grouping: entries whose Expression values are equal form
    /// a group, rendered between its Header and Footer.
    /// </summary>
    [ParseChildren(true)]
    public class RepeaterGrouping
    {
        private MultipleInstanceTemplate _header = new MultipleInstanceTemplate("GroupHeader");
        private MultipleInstanceTemplate _footer = new MultipleInstanceTemplate("GroupFooter");

        public RepeaterGrouping()
        {
            Enabled = true;
        }

        [DefaultValue(true)]
        public bool Enabled { get; set; }

        /// <summary>
        /// The property path of an entry that the entries are grouped by.
        /// </summary>
        [DefaultValue(null)]
        public string Expression { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Browsable(false)]
        public MultipleInstanceTemplate Header { get { return _header; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Browsable(false)]
        public MultipleInstanceTemplate Footer { get { return _footer; } }

        public event EventHandler<RepeaterBindGroupEventArgs> BindGroup;

        /// <summary>
        /// Names the templates after the grouping's index, so that the groupings' containers get
        /// distinct IDs, and puts the containers in the repeater.
        /// </summary>
        internal void Init(GroupedRepeater owner, int index)
        {
            Header.Name = "G" + index + "H";
            Footer.Name = "G" + index + "F";
            owner.Controls.Add(Header.Container);
            owner.Controls.Add(Footer.Container);
            Header.Init();
            Footer.Init();
        }

        internal bool EntriesEqual(IRepeaterEntries entries, int iEntry1, int iEntry2)
        {
            return object.Equals(entries.GetValue(iEntry1, Expression), entries.GetValue(iEntry2, Expression));
        }

        /// <summary>
        /// Binds the header and the footer to the group's first entry: a bound field's first part
        /// is dropped, as GroupedRepeater drops it when it adds the field to the repeater's fields.
        /// </summary>
        internal void DoBind(IRepeaterEntries entries, int iGroup, EntryGroup<int> group)
        {
            Func<string, object> evaluate = path => entries.GetValue(group.Entries[0],
                string.Join(".", path.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries).Skip(1)));
            Header.Bind(evaluate);
            Footer.Bind(evaluate);
            if (BindGroup != null)
                BindGroup(this, new RepeaterBindGroupEventArgs(Header.Container, Footer.Container, group));
        }
    }
}
