/*
 * Repeater that lays its templates out as an HTML table built from the Columns collection. During
 * template setup each column is initialised first. The header template is then wrapped in the
 * opening table tag, an optional thead row and an opening tbody, and the footer template in the
 * closing tbody, an optional tfoot row and the closing table tag. The view and edit item templates
 * each get a row of cells for the columns visible in that mode. Columns with a sort expression
 * register sort pairs and attach their header and footer sort controls, and the grid's client
 * script and its script dependencies are added as includes.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using TELLAVEL.DotNetUtils;

namespace TELLAVEL.Turbo.Controls
{
	[ParseChildren(true)]
	[PersistChildren(false)]
	public class Grid: Repeater
	{
		public Grid()
		{
			this.ClientUrlSorting = true;
			this.ClientUrlFiltering = true;
			this.AutoSetHeaderText = true;
			this.AutoSetSortExpression = true;
			this.AutoSetFilterExpression = true;

			// The column collection is created once with this grid as its owner and is exposed
			// through a getter only.
			_columns = new ComponentCollection<BaseGridColumn, Grid>(this);
		}

		private ComponentCollection<BaseGridColumn, Grid> _columns;
		[
		Editor(typeof(TELLAVEL.Turbo.Design.GridColumnsEditor), typeof(System.Drawing.Design.UITypeEditor)),
		PersistenceMode(PersistenceMode.InnerProperty)
		]
		public ComponentCollection<BaseGridColumn, Grid> Columns
		{
			get { return _columns; }
		}

		[DefaultValue(true)]
		public bool ClientUrlSorting { get; set; }
		[DefaultValue(true)]
		public bool ClientUrlFiltering { get; set; }

		private TableOptions _table = new TableOptions();
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		PersistenceMode(PersistenceMode.InnerProperty)
		]
		public TableOptions Table
		{
			get { return _table; }
		}


		private GridItemOptions _headerOptions = new GridItemOptions();
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		PersistenceMode(PersistenceMode.InnerProperty)
		]
		public GridItemOptions HeaderOptions
		{
			get { return _headerOptions; }
		}

		private GridItemOptions _footerOptions = new GridItemOptions();
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		PersistenceMode(PersistenceMode.InnerProperty)
		]
		public GridItemOptions FooterOptions
		{
			get { return _footerOptions; }
		}

		private GridItemOptions _viewItemOptions = new GridItemOptions();
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		PersistenceMode(PersistenceMode.InnerProperty)
		]
		public GridItemOptions ViewItemOptions
		{
			get { return _viewItemOptions; }
		}

		private GridItemOptions _editItemOptions = new GridItemOptions();
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		PersistenceMode(PersistenceMode.InnerProperty)
		]
		public GridItemOptions EditItemOptions
		{
			get { return _editItemOptions; }
		}

		
		[DefaultValue(true)]
		[Category("Behavior")]
		public bool AutoSetHeaderText { get; set; }
	
		[Category("Behavior")]
		[DefaultValue(true)]
		public bool AutoSetSortExpression { get; set; }

		[Category("Behavior")]
		[DefaultValue(true)]
		public bool AutoSetFilterExpression { get; set; }

		[DefaultValue(false)]
		public bool ShowFilters { get; set; }
		

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

			// After base initialisation, points the client-side ParseRenderedItems handler at the
			// grid's script function.
			this.ParseRenderedItems.Client = "$Grid.Grid_ParseRenderedItems";
		}

		protected override void Init_Templates()
		{
			base.Init_Templates();

			// Columns are initialised before any cell is built, because the creation delegates
			// below read their header, footer and cell settings.
			foreach (BaseGridColumn column in this.Columns)
			{
				column.OnInit(EventArgs.Empty);
			}

			// The header leaves its tbody open and the footer closes it, so together they bracket
			// the item rows.
			Init_Header();
			Init_Footer();
			Init_Items();
		}

		

		/// <summary>
		/// Overridden with an empty body, so no template defaults are set up here.
		/// </summary>
		protected override void Init_Template_Defaults()
		{
		}

		private Control _headerContainer;
		private void Init_Header()
		{
			// Moves the user's header template content into _headerContainer, which empties the
			// template container so it can receive the table markup.
			Init_Replace(this.Header.Container, ref _headerContainer);

			System.Text.StringBuilder tableTag = new System.Text.StringBuilder();

			tableTag.Append("<table");
			// The cellpadding attribute is written only when the value differs from 1, and
			// cellspacing only when it differs from 2; Align, Style and CssClass are written only
			// when non-empty.
			if (this.Table.CellPadding != 1)
			{
				tableTag.AppendFormat(" cellpadding=\"{0}\"", this.Table.CellPadding);
			}
			if (this.Table.CellSpacing != 2)
			{
				tableTag.AppendFormat(" cellspacing=\"{0}\"", this.Table.CellSpacing);
			}
			if (!string.IsNullOrEmpty(this.Table.Align))
			{
				tableTag.AppendFormat(" align=\"{0}\"", this.Table.Align);
			}
			if (!string.IsNullOrEmpty(this.Table.Style))
			{
				tableTag.AppendFormat(" style=\"{0}\"", this.Table.Style);
			}
			if (!string.IsNullOrEmpty(this.Table.CssClass))
			{
				tableTag.AppendFormat(" class=\"{0}\"", this.Table.CssClass);
			}
			tableTag.Append(">");

			this.Header.Container.AppendLiteral(tableTag.ToString());

			// When the header is hidden, the moved template content is never re-added, and only
			// the table and tbody opening tags are emitted.
			if (this.HeaderOptions.Visible)
			{
				this.Header.Container.AppendLiteral("<thead>");

				this.Header.Container.Controls.Add(_headerContainer);

				this.Header.Container.AppendLiteral("</thead>");

				// Runs after _headerContainer is placed inside thead, so the header row is built
				// there from th cells using each column's Header styles and CreateHeader.
				this.CreateItem(
					_headerContainer ,
					GridColumnVisibility.Any ,
					this.HeaderOptions ,
					"th" ,
					delegate(BaseGridColumn col) { return col.Header; } ,
					delegate(BaseGridColumn col) { return new Action<Control, Grid>(col.CreateHeader); }
				);
			}

			// The tbody tag carries an ItemsContainer attribute and is left open for the item
			// rows.
			this.Header.Container.AppendLiteral("<tbody ItemsContainer>");
		}

		private Control _footerContainer;
		private void Init_Footer()
		{
			Init_Replace(this.Footer.Container, ref _footerContainer);

			// Closes the tbody opened by Init_Header before any footer rows.
			this.Footer.Container.AppendLiteral("</tbody>");

			if (this.FooterOptions.Visible)
			{
				this.Footer.Container.AppendLiteral("<tfoot>");

				this.Footer.Container.Controls.Add(_footerContainer);

				this.Footer.Container.AppendLiteral("</tfoot>");

				this.CreateItem(
					_footerContainer ,
					GridColumnVisibility.Any ,
					this.FooterOptions ,
					"th" ,
					delegate(BaseGridColumn col) { return col.Footer; } ,
					delegate(BaseGridColumn col) { return new Action<Control, Grid>(col.CreateFooter); }
				);
			}

			this.Footer.Container.AppendLiteral("</table>");
		}


		/// <summary>
		/// Moves every child into a fresh Control; taking index 0 each time works because adding a
		/// control to a new collection removes it from its old parent, so Count falls to zero.
		/// </summary>
		private void Init_Replace(Control templateContainer, ref Control newCtl)
		{
			newCtl = new Control();
			while (templateContainer.Controls.Count > 0)
			{
				newCtl.Controls.Add(templateContainer.Controls[0]);
			}
		}


		private void Init_Items()
		{
			// View rows take only columns whose Visibility includes ViewMode, and edit rows only
			// those with EditMode; both use td cells.
			this.CreateItem(
				this.ViewItem.Container ,
				GridColumnVisibility.ViewMode ,
				this.ViewItemOptions ,
				"td" ,
				delegate(BaseGridColumn col) { return col.ViewCell; } ,
				delegate(BaseGridColumn col) { return new Action<Control, Grid>(col.CreateViewItem); }
			);

			this.CreateItem(
				this.EditItem.Container ,
				GridColumnVisibility.EditMode ,
				this.EditItemOptions ,
				"td" ,
				delegate(BaseGridColumn col) { return col.EditCell; } ,
				delegate(BaseGridColumn col) { return new Action<Control, Grid>(col.CreateEditItem); }
			);
		}


		protected override void Init_Sorts()
		{
			base.Init_Sorts();

			// Each column with a sort expression attaches its header and footer sort controls to
			// the SortPair that GetSortByExpression returns for that expression.
			foreach (BaseGridColumn column in this.Columns)
			{
				if (!string.IsNullOrEmpty(column.SortExpression))
				{
					SortPair sortPair = this.GetSortByExpression(column.SortExpression);

					sortPair.SortControls.Add(column.SortControlHeader);
					sortPair.SortControls.Add(column.SortControlFooter);
				}
			}
		}

		

		protected internal override void RegisterIncludes(IncludeCollection includes)
		{
			base.RegisterIncludes(includes);

			// Grid.js is registered after the ElementSearch and FieldBinding scripts.
			includes.Add(Script.ElementSearch);
			includes.Add(Script.FieldBinding);

			includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Grid.js", typeof(Grid)));
		}
		
		

		/// <summary>
		/// Builds one row's worth of cells. A column takes part only when its Visibility has every
		/// flag in columnVisibility set. Each included column gets an opening tag with its class
		/// and style, then its creator delegate adds its content, then the tag is closed. The cells
		/// are wrapped in a tr and merged with the container's existing template content according
		/// to the SameRow and GridFirst options.
		/// </summary>
		private void CreateItem(
			Control						container,
			GridColumnVisibility		columnVisibility,
			GridItemOptions				options,
			string						tag,
			Func<BaseGridColumn, StyledElement>	getStyles,
			Func<BaseGridColumn, Action<Control, Grid>> getCreator
			)
		{
			Control tableSectionContainer = new Control();

			foreach (BaseGridColumn column in this.Columns)
			{
				if ((column.Visibility & columnVisibility) == columnVisibility)
				{
					StyledElement styles = getStyles(column);
					// Example: tag td, CssClass "c", Style "width:5px" and Visible false produce
					// <td class="c" style="width:5px;display:none;">.
					tableSectionContainer.AppendLiteral(string.Format("<{0} class=\"{1}\" style=\"{2}{3}\">", tag, styles.CssClass, styles.Style, (styles.Visible ? "" : ";display:none;")));
					getCreator(column)(tableSectionContainer, this);
					tableSectionContainer.AppendLiteral(string.Format("</{0}>", tag));
				}
			}

			// With SameRow, a single tr wraps the container's own template content together with
			// the cells. With GridFirst, the cells go at index 1, right after the opening tr
			// literal; otherwise they go after the template content.
			if (options.SameRow)
			{
				container.InsertLiteral(0,
				    string.Format(
				        "<tr class=\"{0}\" style=\"{1}\">",
				        options.CssClass,
				        options.Style
				    )
				);

				if (options.GridFirst)
				{
					container.Controls.AddAt(1, tableSectionContainer);
				}
				else
				{
					container.Controls.Add(tableSectionContainer);
				}

				container.AppendLiteral("</tr>");
			}
			else
			{
				// Otherwise the cells form their own tr, which is placed before the template
				// content when GridFirst is set and after it when it is not.
				tableSectionContainer.InsertLiteral(0,
				    string.Format(
				        "<tr class=\"{0}\" style=\"{1}\">",
				        options.CssClass,
				        options.Style
				    )
				);

				tableSectionContainer.AppendLiteral("</tr>");

				if (options.GridFirst)
				{
					container.Controls.AddAt(0, tableSectionContainer);
				}
				else
				{
					container.Controls.Add(tableSectionContainer);
				}
			}
		}

		protected override void Init_Sorts_Expressions()
		{
			base.Init_Sorts_Expressions();

			foreach (BaseGridColumn column in this.Columns)
			{
				if (!string.IsNullOrEmpty(column.SortExpression))
				{
					// Registers a SortPair through Sorts.Ensure for each column that has a
					// non-empty SortExpression.
					this.Sorts.Ensure(new SortPair { Expression = column.SortExpression });
				}
			}
		}
	}
}
