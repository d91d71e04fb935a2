/*
 * Base for Grid columns: subclasses build the view and edit cells, while this class builds header
 * and footer cells. When the column has a SortExpression, that content is wrapped in a sort
 * control whose kind the Grid decides: a Link when it sorts through URL parameters and both
 * parameter names are set, otherwise a postback LinkButton. The created control is kept in
 * SortControlHeader or SortControlFooter for reading after the build; both stay null for a column
 * without a sort expression.
 */
using System;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using TELLAVEL.Turbo.Design;

namespace TELLAVEL.Turbo.Controls
{
    public abstract class BaseGridColumn : BaseAddedSubComponent<Grid>
    {
        private Control _ctlSortHeader;
        private Control _ctlSortFooter;

        public abstract void CreateViewItem(Control container, Controls.Grid owner);
        public abstract void CreateEditItem(Control container, Controls.Grid owner);

        StyledElement _viewCell = new StyledElement();
        StyledElement _editCell = new StyledElement();

        public BaseGridColumn()
        {
            Header = new HeaderElement();
            Footer = new StyledLabelElement();

            SortExpression = "";
            Visibility = GridColumnVisibility.Always;
        }

        #region properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public StyledLabelElement Header { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public StyledLabelElement Footer { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public StyledElement ViewCell { get { return _viewCell; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public StyledElement EditCell { get { return _editCell; } }

        [DefaultValue("")]
        public string SortExpression { get; set; }

        [DefaultValue(GridColumnVisibility.Always)]
        public GridColumnVisibility Visibility { get; set; }
        public Control SortControlHeader { get { return _ctlSortHeader; } }
        public Control SortControlFooter { get { return _ctlSortFooter; } }

        #endregion

        #region methods

        public virtual void CreateHeader(Control container, Turbo.Controls.Grid owner)
        {
            CreateHeaderOrFooter(container, owner, Header, "Header", ref _ctlSortHeader);
        }
        public virtual void CreateFooter(Control container, Turbo.Controls.Grid owner)
        {
            CreateHeaderOrFooter(container, owner, Footer, "Footer", ref _ctlSortFooter);
        }

        /// <summary>
        /// With a sort expression, the new sort control is added to the container and then becomes
        /// the target, so the header or footer content is instantiated inside the clickable
        /// control. The ref parameter writes it back into the header or footer field.
        /// </summary>
        protected virtual void CreateHeaderOrFooter(Control container, Turbo.Controls.Grid owner, StyledLabelElement element, string templateName, ref Control control)
        {
            if (!string.IsNullOrEmpty(SortExpression))
            {
                if (owner.ClientUrlSorting && !string.IsNullOrEmpty(owner.SortExpressionUrlParam) && !string.IsNullOrEmpty(owner.SortDirectionUrlParam))
                {
                    control = new Link { ID = GetSortButtonId(templateName) };
                }
                else
                {
                    control = new LinkButton { ID = GetSortButtonId(templateName) };
                }
                container.Controls.Add(control);
                container = control;
            }
            element.InstantiateIn(container);
        }

        static readonly Regex _rgxNonAlphaNumeric = new Regex(@"\W");
        /// <summary>
        /// Example: templateName "Header" with SortExpression "Order.Date DESC" gives
        /// btnHeaderOrderDateDESC, since \W strips the dot and space; header and footer IDs differ
        /// only by their prefix.
        /// </summary>
        string GetSortButtonId(string templateName)
        {
            return "btn"+templateName+_rgxNonAlphaNumeric.Replace(SortExpression, "");
        }

        /// <summary>
        /// Internally called by BaseGridColumn's containing Grid control
        /// </summary>
        protected internal virtual void OnInit(EventArgs e)
        {
        }
        #endregion
    }
}
