/*
 * Emits a line of client script that assigns a referenced server control to a script variable, as
 * its client id string, its DOM element or a `$$` lookup, depending on Resolve. GetScript returns
 * null when the control is hidden or not displayed by a DelayedLoadPanel, so nothing is emitted
 * for markup that was not rendered. The variable name falls back to ControlId and gets the owning
 * Manager's prefix when the parent is a Manager.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using TELLAVEL.Turbo.Design;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
	public class AssignedClientId : BaseClientId, IAssignedClientId
	{
		[DefaultValue(AssignedClientIdResolveMode.Control)]
		public AssignedClientIdResolveMode Resolve { get; set; }
		public AssignedClientId()
		{
			Variable = "";
			Resolve = AssignedClientIdResolveMode.Control;
		}
		private string _variable;
		[DefaultValue("")]
		public string Variable
		{
			// An empty or null stored name falls back to ControlId, so the constructor's "" yields
			// the control id until a name is set.
			get { return string.IsNullOrEmpty(_variable) ? ControlId : _variable; }
			set { _variable = value; }
		}
		public override string GetScript()
		{
			// For a hidden or undisplayed control no script is produced, and the method returns
			// null.
			if (IsScriptNeeded(Control))
			{
				this.EnsureControlIdRendered();
				// Example: prefix "p_", ControlId "txtName", ClientID "ctl00_txtName" and Resolve
				// Element give `p_txtName = document.getElementById("ctl00_txtName");`.
				switch (Resolve)
				{
					case AssignedClientIdResolveMode.None:
						return String.Format("{0} = \"{1}\";", GetVariableName(), Control.ClientID);
					case AssignedClientIdResolveMode.Element:
						return String.Format("{0} = document.getElementById(\"{1}\");", GetVariableName(), Control.ClientID);
					case AssignedClientIdResolveMode.Control:
						return GetResolvedControlScript_Internal(GetVariableName(), Control);
					default:
						throw new ArgumentOutOfRangeException("Resolve");
				}
			}
			return null;
		}
		private static string GetResolvedControlScript_Internal(string variableName, Control control)
		{
			return string.Format("{0} = $$(\"{1}\");", variableName, control.ClientID);
		}
		public static string GetResolvedControlScript(string variableName, Control control)
		{
			if (IsScriptNeeded(control))
			{
				control.EnsureIdRendered();
				return string.Format("{0} = $$(\"{1}\");", variableName, control.ClientID);
			}
			return null;
		}
		/// <summary>
		/// True only when the control is visible and DelayedLoadPanel reports it as displayed.
		/// </summary>
		private static bool IsScriptNeeded(Control control)
		{
			return control.Visible && DelayedLoadPanel.IsDisplayed(control);
		}

		/// <summary>
		/// Only a direct parent of type Manager adds its ClientScriptVariablePrefix; with any other
		/// parent the bare Variable is used.
		/// </summary>
		protected string GetVariableName()
		{
			var m = Parent as Manager;
			if (m != null)
			{
				return m.ClientScriptVariablePrefix + Variable;
			}
			return Variable;
		}
	}
}
