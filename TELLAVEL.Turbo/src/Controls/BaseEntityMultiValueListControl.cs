/*
 * Base for entity-bound controls whose child is a multi-value list. The child's selection is
 * exposed as comma-separated display text. Setting that text re-selects items by looking them up
 * by their text.
 */
using System.Collections.Generic;

namespace TELLAVEL.Turbo.Controls
{
    public abstract class BaseEntityMultiValueListControl<T, C> : BaseEntityControl<T, C> where C : BaseValueControl<string>, IMultiValueListControl, new()
    {
        public abstract IEnumerable<T> Values { get; set; }

        public BaseEntityMultiValueListControl() : base() { }

        public override string Text
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Joins the texts of the selected items in order. For example, items "Red" and
                // "Blue" give "Red,Blue", and no selection gives an empty string.
                foreach (ListItem li in Child.SelectedItems)
                {
                    if (sb.Length > 0)
                        sb.Append(",");
                    sb.Append(li.Text);
                }

                return sb.ToString();
            }
            set
            {
                if (value == null)
                    Child.Value = null;
                else
                {
                    // Splits on commas without trimming, so "Red, Blue" looks up " Blue". An item
                    // text that contains a comma cannot be reached this way. Each piece adds
                    // whatever FindByText returns for it. A null value instead clears the
                    // selection through Child.Value.
                    string[] items = value.Split(',');
                    Child.SelectedItems.Clear();
                    foreach (string item in items)
                        Child.SelectedItems.Add(Child.Items.FindByText(item));
                }
            }
        }

        public override string DefaultText
        {
            get
            {
                return base.DefaultText;
            }
            set
            {
                base.DefaultText = value;
            }
        }

        protected override void CreateChild()
        {
            base.CreateChild();
        }
    }
}
