/*
 * Base for entity-bound controls whose child is a single-value list. The selection is exposed as
 * the selected item's text. When DefaultText is set, a placeholder item is placed before the
 * child's items.
 */
namespace TELLAVEL.Turbo.Controls
{
    public abstract class BaseEntitySingleValueListControl<T, C> : BaseEntityControl<T, C> where C : BaseValueControl<string>, ISingleValueListControl, new()
    {
        public BaseEntitySingleValueListControl()
        {
        }

        public override string Text
        {
            get
            {
                // Returns null when nothing is selected, not an empty string.
                return Child.SelectedItem == null ? null : Child.SelectedItem.Text;
            }
            set
            {
                // Null clears the value. Any other text selects the item whose text matches,
                // through FindByText.
                if (value == null)
                    Child.Value = null;
                else
                    Child.SelectedItem = Child.Items.FindByText(value);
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
            // Runs after base.CreateChild so that the placeholder goes into the newly created
            // child's FirstItems.
            AddFirstItems();
        }

        protected virtual void AddFirstItems()
        {
            // Adds nothing when DefaultText is null or empty. For example, DefaultText "(choose)"
            // adds a leading item showing "(choose)" whose value is "".
            if (!string.IsNullOrEmpty(DefaultText))
                Child.FirstItems.Add(
                    new ListItem()
                    {
                        Value = "",
                        Text = DefaultText
                    });
        }
    }
}
