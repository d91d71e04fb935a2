/*
 * Abstract base for server-side events that may name a PostScenario by id. The id is stored as
 * given, and the PostScenario control is looked up lazily on first read, searching globally from
 * the owner. The cached control is dropped whenever the id changes. Subclasses report through
 * Active whether the event applies.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using TELLAVEL.Turbo.Design;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
	public abstract class BaseServerEvent: ClientEvent
	{

		public BaseServerEvent()
		{
			this.PostScenarioId = "";
		}


		private string _postScenarioId;
		[
		DefaultValue(""),
		TypeConverter(typeof(ControlIdConverter<PostScenarioIdLister>)),
		IDReferenceProperty(),
		NotifyParentProperty(true)
		]
		public string PostScenarioId
		{
			get
			{
				return _postScenarioId;
			}
			set
			{
				_postScenarioId = value;
				// Clearing the cache makes the next PostScenario read look the control up again
				// for the new id.
				_postScenario = null;

				if (TPage.Current != null)
				{
					// Choosing the page's empty scenario id sets EmptyScenarioUsed on the current
					// page; with no current page, only the id is stored.
					if (string.Equals(value, TPage.EmptyPostScenarioId))
					{
						TPage.Current.EmptyScenarioUsed = true;
					}
				}
			}
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public PostScenario PostScenario
		{
			get
			{
				if ((_postScenario == null) && !string.IsNullOrEmpty(this.PostScenarioId))
				{
					// An empty id yields null without any lookup, while a non-empty id that
					// matches no PostScenario throws just below.
					this._postScenario = this._owner.FindControlGlobal(this.PostScenarioId) as PostScenario;
					if (_postScenario == null)
					{
						throw new InvalidOperationException(string.Format("The PostScenario with the Id '{0}' wasn't found.", this.PostScenarioId));
					}
				}

				return _postScenario;
			}
			set
			{
				// Stores the control's UniqueID as the id, or the empty string for null, and
				// caches the control itself, bypassing the PostScenarioId setter.
				_postScenarioId = value == null ? "" : value.UniqueID;
				_postScenario = value;
			}
		}

		private PostScenario _postScenario = null;

		[Browsable(false)]
		public abstract bool Active
		{
			get;
		}

		public void CopyFrom(BaseServerEvent source)
		{
			base.CopyFrom(source);

			// Reading source.PostScenario resolves the source's id first, so copying throws if the
			// source names a scenario that cannot be found.
			this.PostScenario = source.PostScenario;
		}
	}
}
