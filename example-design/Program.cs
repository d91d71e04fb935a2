// Does a visual page designer's part for the library's design-time classes: builds a page's control
// tree, calls the listers, converters, editors and designers through the entry points a designer
// calls, and prints what comes back. The editors' dialogs are Windows Forms: run it under X (Xvfb).
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Web.UI.Design;
using System.Windows.Forms.Design;
using TELLAVEL.Turbo;
using TELLAVEL.Turbo.Controls;
using TELLAVEL.Turbo.Design;
using TELLAVEL.Win.Utils.Design;
using DialogResult = System.Windows.Forms.DialogResult;
using Form = System.Windows.Forms.Form;
using WinControl = System.Windows.Forms.Control;
using WebControl = System.Web.UI.Control;

namespace TELLAVEL.DesignExample
{
	/// <summary>
	/// The designer: holds the page's components, offers the services that editors and designers ask
	/// for, and shows their drop-downs and dialogs to <see cref="User"/>, who answers them.
	/// </summary>
	public class Host : Container, IDesignerHost, IWindowsFormsEditorService, IWebFormsBuilderUIService
	{
		public readonly TPage Page = new TPage();
		/// <summary>What the user does in the next drop-down or dialog, and the URL they pick.</summary>
		public Action<WinControl> User;
		/// <summary>
		/// BaseUrlEditor returns this as the new URL; while it is null the editor keeps the
		/// property's old value.
		/// </summary>
		public string Url;
		/// <summary>What the last drop-down or dialog offered to pick from.</summary>
		public string[] Offered;

		/// <summary>
		/// A page whose form holds controls of each kind the listers look for; the user control "box"
		/// is a naming container of its own.
		/// </summary>
		public Host()
		{
			var form = new System.Web.UI.HtmlControls.HtmlForm() { ID = "form" };
			var box = new System.Web.UI.UserControl() { ID = "box" };
			// "box" is a UserControl and so a naming container: from the form, this panel is
			// "box$updInner", the id Main later picks for UpdatePanelIds.
			box.Controls.Add(new UpdatePanel() { ID = "updInner" });
			box.Controls.Add(new TextBox() { ID = "txtInner" });
			Page.Controls.Add(form);
			// The last four controls get no ID, so Site adds them unnamed and Find<T>() reaches
			// them only by type.
			foreach (var c in new WebControl[] { new TextBox() { ID = "txtName" }, new Label() { ID = "lblName" },
				new CheckBox() { ID = "chkAgree" }, new Button() { ID = "btnSave" }, new Link() { ID = "lnkHome" },
				new LinkButton() { ID = "lnkSort" }, new UpdatePanel() { ID = "upd" }, box, new PostScenario() { ID = "psSave" },
				new ControlReferenceGroup() { ID = "crgForm" }, new RequiredValidator() { ID = "valName", Group = "main" },
				new RequiredValidator() { ID = "valAgree", Group = "terms" }, new CompareValidator() { ID = "valCmp", Group = "main" },
				new Repeater() { ID = "rep" }, new Grid() { ID = "grid" }, new DelayedLoadPanel() { ID = "dlp" },
				new ModalPopupPanel() { ID = "popup" }, new TurboProgress() { ID = "progress" }, new Manager(), new SortPair(), new PageEvent(), new ControlReference() })
				form.Controls.Add(c);
			// Adding the page to this container gives it a DesignSite through CreateSite, so it
			// sees DesignMode as true; Site then does the same for every descendant.
			Add(Page, "Page");
			Site(Page);
		}

		void Site(WebControl parent)
		{
			foreach (WebControl c in parent.Controls)
			{
				// A container rejects a second component with a name already in use, so a control
				// whose ID is taken, or that has no ID, is added without a name.
				Add(c, c.ID != null && Components[c.ID] == null ? c.ID : null);
				// Depth first: the children of "box" are added right after "box" itself, before
				// its later siblings.
				Site(c);
			}
		}

		/// <summary>The control with this ID, or the first of type T when it has none.</summary>
		public T Find<T>(string id = null) where T : WebControl
		{
			// The components indexer gives null for an unknown name, so an unknown id returns
			// null, while First throws when no component of type T is in the container.
			return (T)(id != null ? Components[id] : Components.OfType<T>().First());
		}

		/// <summary>The standard values that a property's type converter offers, as a drop-down lists them.</summary>
		public string[] StandardValues(object instance, string property)
		{
			var context = new Context(this, instance, property);
			// The property's converter is asked with a context whose Instance is the control; the
			// listers read the page through it. A null result means the converter offers no list.
			var values = context.PropertyDescriptor.Converter.GetStandardValues(context);
			return values == null ? null : values.Cast<string>().ToArray();
		}

		/// <summary>Edits a property with its editor (or the one given), as the property grid's "..." does.</summary>
		public object Edit(object instance, string property, Action<WinControl> user, UITypeEditor editor = null)
		{
			var context = new Context(this, instance, property);
			// The editor comes from the property's EditorAttribute unless one is passed, as Main
			// does for StylesheetUrlEditor and the properties options editor.
			editor = editor ?? (UITypeEditor)context.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
			// User must be set before EditValue, because the editor calls DropDownControl or
			// ShowDialog from inside EditValue, and those run User.
			User = user;
			// The context serves as both the type descriptor context and the service provider, so
			// the editor's GetService calls reach the host.
			var value = editor.EditValue(context, context, context.PropertyDescriptor.GetValue(instance));
			// A read-only property is not written back. The value returned is read again from the
			// property, so it shows the property's state after editing, not the editor's raw
			// result.
			if (!context.PropertyDescriptor.IsReadOnly)
				context.PropertyDescriptor.SetValue(instance, value);
			return context.PropertyDescriptor.GetValue(instance);
		}

		/// <summary>The user of a drop-down list: picks an item.</summary>
		public Action<WinControl> Pick(string item)
		{
			return c =>
			{
				var list = (System.Windows.Forms.ListBox)c;
				// Offered is recorded before the selection is made; the editor reads the selection
				// once DropDownControl returns.
				Offered = list.Items.Cast<object>().Select(i => i.ToString()).ToArray();
				list.SelectedItem = item;
			};
		}

		/// <summary>
		/// The user of a list dialog (strings or a collection): picks and adds an offered item (or
		/// types one), removes one from the list, OK.
		/// </summary>
		public Action<WinControl> AddRemove(string add, string remove)
		{
			return c =>
			{
				// In returns the first match in depth-first order, so the dialog is taken to hold
				// one combo box for input and one list box for the items.
				var input = In<System.Windows.Forms.ComboBox>(c);
				var list = In<System.Windows.Forms.ListBox>(c);
				Offered = input.Items.Cast<object>().Select(i => i.ToString()).ToArray();
				input.Text = add;
				Click(c, "Add");
				list.ClearSelected();
				// For text not found, including a null remove, FindStringExact gives -1. That
				// selects nothing, so Remove is not clicked. ClearSelected before it makes the
				// found item the only one selected.
				list.SelectedIndex = list.FindStringExact(remove);
				if (list.SelectedIndex >= 0)
					Click(c, "Remove");
				// OK closes the dialog, which is what lets ShowDialog return.
				Click(c, "OK");
			};
		}

		/// <summary>The user of a property grid: picks a value for one property from its drop-down, closes.</summary>
		public Action<WinControl> GridPick(string property, string value)
		{
			return c =>
			{
				var root = In<System.Windows.Forms.PropertyGrid>(c).SelectedGridItem;
				// The grid's root item is reached from the selected item. Properties are then
				// looked for one level below it, under their category items.
				while (root.Parent != null)
					root = root.Parent;
				var item = (ITypeDescriptorContext)root.GridItems.Cast<System.Windows.Forms.GridItem>()
					.SelectMany(g => g.GridItems.Cast<System.Windows.Forms.GridItem>()).First(g => g.Label == property);
				// GridItem is cast to ITypeDescriptorContext so the converter sees the grid's
				// selected object as its Instance, as a real grid drop-down would.
				Offered = item.PropertyDescriptor.Converter.GetStandardValues(item).Cast<string>().ToArray();
				// The value is set straight on the grid's instance, the object being edited,
				// without opening the drop-down.
				item.PropertyDescriptor.SetValue(item.Instance, value);
				((Form)c).Close();
			};
		}

		static T In<T>(WinControl root) where T : WinControl
		{
			foreach (WinControl c in root.Controls)
			{
				// The root itself is never tested, only its descendants, and null comes back when
				// none is a T.
				var found = c as T ?? In<T>(c);
				if (found != null)
					return found;
			}
			return null;
		}

		static void Click(WinControl form, string text)
		{
			// Every button with this text is clicked, at any depth. A matching button is not
			// searched further, and any other control is searched for buttons inside it.
			foreach (WinControl c in form.Controls)
				if (c is System.Windows.Forms.Button && c.Text == text)
					((System.Windows.Forms.Button)c).PerformClick();
				else
					Click(c, text);
		}

		// IWindowsFormsEditorService and IWebFormsBuilderUIService: what the user sees.
		public void DropDownControl(WinControl control) { User(control); }
		/// <summary>
		/// There is no real drop-down to close: DropDownControl returns as soon as User does.
		/// </summary>
		public void CloseDropDown() { }
		public DialogResult ShowDialog(Form form)
		{
			// User runs on Shown, once the form and its controls exist. It must close the form (OK
			// or Close), because ShowDialog returns only then.
			form.Shown += delegate { User(form); };
			return form.ShowDialog();
		}
		public string BuildUrl(WinControl owner, string initialUrl, string baseUrl, string caption, string filter, UrlBuilderOptions options)
		{
			// The initial and base URLs are ignored. The caption and filter the editor passed are
			// kept so Main can print what was asked for.
			Offered = new[] { caption, filter };
			return Url;
		}
		public string BuildColor(WinControl owner, string initialColor) { return initialColor; }

		// IDesignerHost and the sites of the components: design mode, and this host's services.
		protected override ISite CreateSite(IComponent component, string name) { return new DesignSite(this, component, name); }
		/// <summary>
		/// Any service interface the host implements is answered with the host itself. Any other
		/// type goes to Container's own lookup.
		/// </summary>
		protected override object GetService(Type service) { return service.IsInstanceOfType(this) ? this : base.GetService(service); }
		/// <summary>
		/// Container.GetService is protected, so sites and Context cast the host to
		/// IServiceProvider and arrive here.
		/// </summary>
		object IServiceProvider.GetService(Type service) { return GetService(service); }
		public IContainer Container { get { return this; } }
		public bool InTransaction { get { return false; } }
		public bool Loading { get { return false; } }
		public IComponent RootComponent { get { return Page; } }
		public string RootComponentClassName { get { return "Default"; } }
		public string TransactionDescription { get { return null; } }
		public event EventHandler Activated, Deactivated, LoadComplete, TransactionOpened, TransactionOpening;
		public event DesignerTransactionCloseEventHandler TransactionClosed, TransactionClosing;
		public void Activate() { }
		public IComponent CreateComponent(Type type) { return CreateComponent(type, null); }
		public IComponent CreateComponent(Type type, string name)
		{
			// The type needs a public parameterless constructor. The new component is added to the
			// container, so it gets a DesignSite too; a null name leaves it unnamed.
			var c = (IComponent)Activator.CreateInstance(type);
			Add(c, name);
			return c;
		}
		public DesignerTransaction CreateTransaction() { return null; }
		public DesignerTransaction CreateTransaction(string description) { return null; }
		/// <summary>
		/// The component leaves the container before it is disposed.
		/// </summary>
		public void DestroyComponent(IComponent component) { Remove(component); component.Dispose(); }
		public IDesigner GetDesigner(IComponent component)
		{
			// The designer type comes from the component's DesignerAttribute. Under Mono this
			// fails for ControlDesigner, and Main catches that around GetDesigner.
			var designer = TypeDescriptor.CreateDesigner(component, typeof(IDesigner));
			designer.Initialize(component);
			return designer;
		}
		public Type GetType(string typeName) { return Type.GetType(typeName); }
		/// <summary>
		/// Services offered by others are dropped: GetService knows only the host's own interfaces
		/// and Container's.
		/// </summary>
		public void AddService(Type serviceType, object serviceInstance) { }
		public void AddService(Type serviceType, object serviceInstance, bool promote) { }
		public void AddService(Type serviceType, ServiceCreatorCallback callback) { }
		public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote) { }
		public void RemoveService(Type serviceType) { }
		public void RemoveService(Type serviceType, bool promote) { }

		class DesignSite : ISite
		{
			public DesignSite(Host host, IComponent component, string name) { Container = host; Component = component; Name = name; }
			public IComponent Component { get; private set; }
			public IContainer Container { get; private set; }
			/// <summary>
			/// This is what the controls read as DesignMode, whether they were added through Site
			/// or CreateComponent.
			/// </summary>
			public bool DesignMode { get { return true; } }
			public string Name { get; set; }
			public object GetService(Type service) { return ((IServiceProvider)Container).GetService(service); }
		}
	}

	/// <summary>The property being converted or edited, on the selected component.</summary>
	public class Context : ITypeDescriptorContext
	{
		public Context(Host host, object instance, string property)
		{
			Container = host;
			Instance = instance;
			// The indexer gives null for a name the instance has no property for.
			PropertyDescriptor = TypeDescriptor.GetProperties(instance)[property];
		}
		public IContainer Container { get; private set; }
		public object Instance { get; private set; }
		public PropertyDescriptor PropertyDescriptor { get; private set; }
		public object GetService(Type service) { return ((IServiceProvider)Container).GetService(service); }
		/// <summary>
		/// Returning true lets an editor go ahead with a change; there is no undo or change
		/// notification behind it.
		/// </summary>
		public bool OnComponentChanging() { return true; }
		public void OnComponentChanged() { }
	}

	static class Program
	{
		/// <summary>
		/// Shared by Main and Edit, so Edit can reset and read Offered around each call.
		/// </summary>
		static Host host;

		static void Show(string what, object value)
		{
			var list = value as IEnumerable;
			// A string is printed as it is, although it is enumerable. Other lists are joined with
			// ", ", and null prints nothing after the colon.
			Console.WriteLine("  {0}: {1}", what, value is string || list == null ? value : string.Join(", ", list.Cast<object>()));
		}

		static void Edit(string what, object instance, string property, Action<WinControl> user, UITypeEditor editor = null)
		{
			// Cleared so an editor that shows no list prints an empty "offered" line, not the
			// previous editor's items.
			host.Offered = null;
			var value = host.Edit(instance, property, user, editor);
			Show(what + " offered", host.Offered);
			Show(what + " is now", value);
		}

		static void Main()
		{
			host = new Host();
			var ps = host.Find<PostScenario>("psSave");
			var crg = host.Find<ControlReferenceGroup>("crgForm");
			var mgr = host.Find<Manager>();
			var cref = host.Find<ControlReference>();

			Console.WriteLine("Type converters: standard values (the listers' ids for the property), and both ways");
			Show("Label.For (focusables)", host.StandardValues(host.Find<Label>("lblName"), "For"));
			Show("RequiredValidator.ValidatedControlId (values)", host.StandardValues(host.Find<RequiredValidator>("valName"), "ValidatedControlId"));
			Show("CompareValidator.ComparisonControl1Id (value displays)", host.StandardValues(host.Find<CompareValidator>("valCmp"), "ComparisonControl1Id"));
			Show("ModalPopupPanel.DefaultButtonId (commands)", host.StandardValues(host.Find<ModalPopupPanel>("popup"), "DefaultButtonId"));
			Show("PageEvent.PostScenarioId (post scenarios)", host.StandardValues(host.Find<PageEvent>(), "PostScenarioId"));
			Show("Button.Click.PostScenarioId (post scenarios)", host.StandardValues(host.Find<Button>("btnSave").Click, "PostScenarioId"));
			Show("ControlReference.ControlId (controls)", host.StandardValues(cref, "ControlId"));
			// StandardValues gives null when the converter offers no list; "(none)" is printed
			// then.
			Show("a new AssignedClientId's ControlId (not on the page yet)", host.StandardValues(new AssignedClientId(), "ControlId") ?? new[] { "(none)" });
			foreach (var p in new[] { Tuple.Create<object, string, string>(cref, "ControlId", "txtName"), Tuple.Create<object, string, string>(ps, "ValidationGroups", "main, terms") })
			{
				var context = new Context(host, p.Item1, p.Item2);
				var converter = context.PropertyDescriptor.Converter;
				// The text is converted to the property's value and then back to a string with the
				// same context, showing the round trip. A non-string value is printed with its
				// items joined by " | ".
				var value = converter.ConvertFrom(context, CultureInfo.InvariantCulture, p.Item3);
				Show(converter.GetType().Name, string.Format("\"{0}\" -> {1} -> \"{2}\"; standard values: {3}", p.Item3, value is string ? value : string.Join(" | ", ((IEnumerable)value).Cast<object>()),
					converter.ConvertTo(context, CultureInfo.InvariantCulture, value, typeof(string)), converter.GetStandardValuesSupported(context) ? "yes" : "no"));
			}

			Console.WriteLine("Editors (the user answers each drop-down and dialog)");
			Edit("RequiredValidator.Group (validation groups)", host.Find<RequiredValidator>("valName"), "Group", host.Pick("terms"));
			Edit("ControlReferenceGroup.ValuePostControlIds (values)", crg, "ValuePostControlIds", host.AddRemove("txtName", null));
			Edit("ControlReferenceGroup.UpdatePanelIds (update panels)", crg, "UpdatePanelIds", host.AddRemove("box$updInner", null));
			Edit("PostScenario.GroupIds (control reference groups)", ps, "GroupIds", host.AddRemove("crgForm", null));
			// The dialog then starts with "old", which AddRemove removes after adding "main".
			ps.ValidationGroups = new[] { "old" };
			Edit("PostScenario.ValidationGroups (validation groups)", ps, "ValidationGroups", host.AddRemove("main", "old"));
			Edit("SortPair.SortControlIds (sorters)", host.Find<SortPair>(), "SortControlIds", host.AddRemove("lnkSort", null));
			Edit("TurboProgress.ScenarioIds (post scenarios)", host.Find<TurboProgress>("progress"), "ScenarioIds", host.AddRemove("_psEmpty", null));
			Edit("Manager.AssignedClientIds (controls)", mgr, "AssignedClientIds", host.AddRemove("txtName", null));
			Edit("ControlReference.Properties (no options)", cref, "Properties", host.AddRemove("anything", null));
			// With a control named, the options provider has a control whose properties it can
			// offer; the editor passed replaces the property's own.
			cref.ControlId = "txtName";
			Edit("ControlReference.Properties (PropertiesOptionsProvider: the control's)", cref, "Properties", host.AddRemove("ReadOnly", "anything"),
				new StringCollectionEditor<PropertiesOptionsProvider>());
			mgr.Includes.Add(new ScriptFileInclude() { Src = "~/old.js" });
			// Both list entries read "ScriptFileInclude", and FindStringExact finds the first, the
			// ~/old.js include. Only the new include, with no Src, is left.
			Edit("Manager.Includes (includes)", mgr, "Includes", host.AddRemove("ScriptFileInclude", "ScriptFileInclude"));
			Show("Manager.Includes (the first, ~/old.js, removed)", mgr.Includes.Cast<ScriptFileInclude>().Select(i => i.Src ?? "(new)"));
			Edit("Manager.ClientIds (client ids)", mgr, "ClientIds", host.AddRemove("AssignedClientId", null));
			Edit("Grid.Columns (grid columns)", host.Find<Grid>("grid"), "Columns", host.AddRemove("TemplateColumn", null));
			// Read by BuildUrl; the URL editors open no Windows Forms control, so no user action
			// is passed.
			host.Url = "~/scripts/site.js";
			Edit("ScriptFileInclude.Src (ScriptUrlEditor)", mgr.Includes[0], "Src", null);
			host.Url = "~/styles/site.css";
			Edit("an include's Src (StylesheetUrlEditor)", mgr.Includes[0], "Src", null, new StylesheetUrlEditor());
			// The Click object is kept first: GridPick sets PostScenarioId on that same object, so
			// reading it afterwards shows the picked value.
			var click = host.Find<Button>("btnSave").Click;
			host.Edit(host.Find<Button>("btnSave"), "Click", host.GridPick("PostScenarioId", "psSave"));
			Show("Button.Click (PropertyEditor): PostScenarioId offered", host.Offered);
			Show("Button.Click (PropertyEditor): PostScenarioId is now", click.PostScenarioId);

			// Mono's System.Web.UI.Design does not implement ControlDesigner (its constructor throws
			// NotImplementedException), nor TemplateDefinition, ControlPersister or ControlParser.
			Console.WriteLine("Designers (design-time HTML and editable regions)");
			foreach (var id in new[] { "rep", "dlp" })
			{
				// Each designer is tried apart, so a failure for "rep" still lets "dlp" run.
				try
				{
					var designer = (System.Web.UI.Design.ControlDesigner)host.GetDesigner(host.Find<WebControl>(id));
					var regions = new DesignerRegionCollection(designer);
					Show(id + " html", designer.GetDesignTimeHtml(regions));
					foreach (EditableDesignerRegion region in regions)
						Show(id + " region " + region.Name, designer.GetEditableDesignerRegionContent(region));
				}
				catch (Exception e)
				{
					// GetBaseException reaches the innermost exception, the one thrown where the
					// designer failed, and TargetSite names the type whose method threw it.
					Show(id, e.GetBaseException().GetType().Name + " from " + e.GetBaseException().TargetSite.DeclaringType.Name);
				}
			}
		}
	}
}
