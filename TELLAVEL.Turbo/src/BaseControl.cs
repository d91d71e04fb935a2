/*
 * Base class for the program's ASP.NET controls. It shadows Load, PreRender, DataBinding, Unload
 * and EnableViewState with members hidden from designers and IntelliSense. It exposes the hosting
 * page as a TPage and fixes view-state key matching as case-sensitive. It also makes ViewStateMode
 * unusable and resolves ClientID itself, so that an inherited AutoID mode yields the UniqueID with
 * underscores.
 */
using System;
using System.ComponentModel;
using System.Web.UI;

namespace TELLAVEL.Turbo
{
	public abstract class BaseControl : Control
	{
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new event EventHandler Load;
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new event EventHandler PreRender;
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new event EventHandler DataBinding;
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler Unload;
		/// <summary>
		/// Null when the control has no page or its page is not a TPage, because the cast uses as.
		/// </summary>
		[Browsable(false)]
		public TPage TPage
		{
			get { return this.Page as TPage; }
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override bool EnableViewState
		{
			get
			{
				return base.EnableViewState;
			}
			set
			{
				base.EnableViewState = value;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		protected sealed override bool ViewStateIgnoresCase
		{
			get	{ return false; }
		}

		/// <summary>
		/// Inherit is resolved by walking up Parent until a control has its own mode; a chain that
		/// ends in Inherit counts as AutoID. In AutoID mode the UniqueID's '$' separators become
		/// '_', so "ctl00$Main$Save" gives "ctl00_Main_Save". Other modes defer to base.ClientID.
		/// </summary>
		public override string ClientID
		{
			get
			{
				var mode = this.ClientIDMode;
				Control ctrl = this;
				while (mode == ClientIDMode.Inherit)
				{
					ctrl = ctrl.Parent;
					if (ctrl == null)
					{
						mode = ClientIDMode.AutoID;
						break;
					}
					mode = ctrl.ClientIDMode;
				}
				switch (mode)
				{
					case ClientIDMode.AutoID:
						return UniqueID.Replace("$", "_");
					default:
						return base.ClientID;
				}
			}
		}

		/// <summary>
		/// Sealed, and both get and set throw NotSupportedException, so neither subclasses nor
		/// markup can use this per-control mode.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public sealed override System.Web.UI.ViewStateMode ViewStateMode
		{
			get
			{
				throw new NotSupportedException();
			}
			set
			{
				throw new NotSupportedException();
			}
		}
	}
}
