/*
 * Turns an ASP.NET page into a handler that runs its own request pipeline in place of the WebForms
 * lifecycle. It reaches private Page members through reflection handles in the nested Base class.
 * ProcessRequest runs InitPage on the first request. InitPage builds the special controls,
 * initializes the tree, orders includes by dependency and builds cached script and style markup.
 * Later requests on the same instance restore a saved state snapshot instead. Each request then
 * chooses the posted collection, runs the load loop, raises at most one event and fills the hidden
 * state field. It renders either full HTML or, for Ajax scenarios, a JSON object whose short
 * property names the client script reads.
 */
namespace TELLAVEL.Turbo {
	using System;
	using System.Collections;
	using System.Collections.Specialized;
	using System.Collections.Generic;
	using System.Configuration;
	using System.Linq;
	using System.IO;
	using System.Text;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Threading;
	using System.Reflection;
	using System.Web.Util;
	using System.ComponentModel;
	using System.Text.RegularExpressions;

	using TELLAVEL;
	using TELLAVEL.DotNetUtils;
	using TELLAVEL.JSON;
	using TELLAVEL.Web.Utils;
	using TELLAVEL.Turbo.Config;
	using TELLAVEL.Turbo.Controls;

	/// <summary>
	/// The page is itself an IEventHandler, so a Turbo post whose __T equals the page's UniqueID is
	/// dispatched to its PageEvents by name. As an IHasControlState it exposes its own StateBag
	/// through GetStateBag.
	/// </summary>
	public class TPage : Page, IEventHandler, IHasControlState {

		#region Static Methods

		#region (script includes)

		const string ScriptTagStart = @"<script type=""text/javascript"">";
		const string ScriptTagEnd = "</script>";

		#endregion

		#region (link init)

		/// <summary>
		/// Client script that copies each anchor's hrefjs attribute into href. It leaves the
		/// for-loop body open so that the two variants below can close it, with or without the
		/// extra named-anchor call.
		/// </summary>
		const string JSLinksInit_Common = @"var allAnchors = document.getElementsByTagName(""A"");
for(var i = 0; i < allAnchors.length; ++i)
{
	var a = allAnchors[i];
	if(a.getAttribute(""hrefjs"") != null)
		a.setAttribute(""href"", a.getAttribute(""hrefjs""));
";
		const string JSLinksInit = JSLinksInit_Common + @"
}
";

		/// <summary>
		/// Variant chosen by Init_Scripts_Post_LinksInit when NamedAnchorsNeeded is true; it also
		/// passes every anchor to NamedAnchors.EnsureLink.
		/// </summary>
		const string JSLinksInit_NamedAnchors = JSLinksInit_Common + @"
	NamedAnchors.EnsureLink(a);
}
";

		#endregion

		#region (named anchors)

		/// <summary>
		/// Hidden iframe that Init_NamedAnchors appends to the form only for the browsers
		/// NamedAnchorsNeeded selects.
		/// </summary>
		const string NamedAnchorsIframeHtml = @"<iframe id=""__NA"" src=""javascript:'<html></html>'"" style=""display:none;""></iframe>";

		#endregion

		#region (empty scenario)

		/// <summary>
		/// ID of the page's built-in scenario, which has validation turned off;
		/// Init_SpecialControls_EmptyScenario adds it to Scenarios.
		/// </summary>
		internal const string EmptyPostScenarioId = "_psEmpty";

		#endregion

		/// <summary>
		/// Finds id= and class= attributes in literal markup. Group Type holds the attribute name
		/// and Value holds either the quoted text or an unquoted run of non-space characters; for
		/// example, ` class="a b"` gives Type "class" and Value "a b".
		/// </summary>
		static readonly Regex _rgxFindIdsAndClasses;
		static readonly Regex _rgxFindScriptsAndStyles;

		/// <summary>
		/// Builds both regexes once for the type, so every page instance shares them.
		/// </summary>
		static TPage() {
			_rgxFindIdsAndClasses = new Regex(
				String.Concat(
					RegexHelper.OneOrMore(@"\s"),
					RegexHelper.Group(RegexHelper.OR(RegexHelper.Text("id"), RegexHelper.Text("class")), "Type"),
					RegexHelper.ZeroOrMore(@"\s"),
					RegexHelper.Text("="),
					RegexHelper.Group(RegexHelper.OR(
						"\"" + RegexHelper.Group(RegexHelper.OneOrMore("[^\"]"), "Value") + "\"",
						RegexHelper.ZeroOrMore(@"\s") + RegexHelper.Group(RegexHelper.OneOrMore(@"\S"), "Value")))
				),
				RegexOptions.IgnoreCase);
			// Matches a whole script or style element. The lazy Value group with the
			// back-reference to Type stops at the first closing tag of the same kind, and
			// Singleline lets the body span lines.
			_rgxFindScriptsAndStyles = new Regex(
				String.Concat(
					RegexHelper.Text("<"),
					RegexHelper.Group(RegexHelper.OR(RegexHelper.Text("script"), RegexHelper.Text("style")), "Type"),
					RegexHelper.ZeroOrMore("[^>]"),
					RegexHelper.Text(">"),
					RegexHelper.Group(RegexHelper.OneOrMoreLazy("."), "Value"),
					RegexHelper.Text("</"),
					RegexHelper.BackReference("Type"),
					RegexHelper.Text(">")
				),
				RegexOptions.IgnoreCase | RegexOptions.Singleline);
		}

		#region Init (DoResolveUrl)

		/// <summary>
		/// Null or empty gives "". Outside a TPage request (Current null) the URL comes back
		/// unchanged, so a "~/" path stays unresolved there.
		/// </summary>
		public static string DoResolveUrl(string url) {
			if(String.IsNullOrEmpty(url))
				return "";
			if(Current != null)
				return Current.ResolveUrl(url);
			return url;
		}

		#endregion

		#region Init (Scripts)

		#region (includes and initialization)

		/// <summary>
		/// Name and id of the hidden state field; ProcessRequest_Load_State_View reads it back from
		/// the posted collection as a JSON object keyed by client ID.
		/// </summary>
		internal const string StateHiddenFieldUniqueId = "_V";

		/// <summary>
		/// Stores the contents in CombinedContent and points to the TurboResource.axd handler at
		/// the application root, using the key that CombinedContent returns.
		/// </summary>
		static string Init_Scripts_MakeUrl(string contents) {
			var cc = CombinedContent.Get(contents, "text/javascript");
			return DoResolveUrl(String.Format("~/TurboResource.axd?k={0}", cc.Key));
		}

		#endregion

		#endregion

		#endregion

		/// <summary>
		/// Plain container that Init adds to the page's Controls. It parents the scenario, global
		/// control and group collections, the startup-script literals and any temporary scenarios,
		/// so they join the control tree without being placed in the markup.
		/// </summary>
		readonly Control _specialContainer = new Control();

		/// <summary>
		/// Starts invisible. Init_SpecialControls_ViewState gives it its attributes and puts it
		/// first in the form, and ProcessRequest_PreRender_State sets its value and visibility on
		/// each request.
		/// </summary>
		readonly HtmlGenericControl _hidState = new HtmlGenericControl("input") {
			Visible = false, InnerHtml = null
		};
		/// <summary>
		/// Style and script include markup; Init_Styles and Init_Scripts_Includes each insert
		/// theirs at header index 0.
		/// </summary>
		readonly LiteralControl _stylesControl = new LiteralControl();
		readonly LiteralControl _scriptIncludesControl = new LiteralControl();

		/// <summary>
		/// Holds the scripts built once at init (link setup, client IDs, page events, scenarios)
		/// and, below it, the per-request startup scripts.
		/// </summary>
		readonly LiteralControl _initScriptStartupControl = new LiteralControl();
		readonly LiteralControl _loadScriptStartupControl = new LiteralControl();

		/// <summary>
		/// Scenario with validation off, available to controls that post without a scenario of
		/// their own.
		/// </summary>
		readonly PostScenario _psEmpty = new PostScenario() {
			ID = EmptyPostScenarioId, 
			CausesValidation = false 
		};

		readonly ScenarioCollection _scenarios;
		readonly IncludeCollection _allIncludes = new IncludeCollection();
		readonly IncludeCollection _includes = new IncludeCollection();
		readonly List<Manager> _managers = new List<Manager>();
		ControlCollection<GlobalControlReference> _globalControls;
		ControlCollection<ControlReferenceGroup> _controlReferenceGroups;
		readonly List<TurboProgress> _progressControls = new List<TurboProgress>();
		bool _emptyScenarioUsed = false;

		readonly List<BaseValidator> _validators = new List<BaseValidator>();

		#region Hashing

		readonly List<IHashStringPartProvider> _hashStringProviders = new List<IHashStringPartProvider>();

		#endregion

		#region Cookies

		/// <summary>
		/// Cookie names registered by UniqueCookie during the current request; the list is cleared
		/// on reset and rendered as one InitCookies call.
		/// </summary>
		internal readonly List<string> _uniqueCookies = new List<string>();

		#endregion

		#region Controls

		/// <summary>
		/// TControls keyed by UniqueID, filled by AddControl. FindControl checks it first, and
		/// form-post event lookup and the hidden state field iterate it.
		/// </summary>
		readonly Dictionary<string, TControl> _controls = new Dictionary<string, TControl>();
		readonly List<PostScenario> _allScenarios = new List<PostScenario>();
		/// <summary>
		/// Built from _allPageEventsList on the first AllPageEvents read and never rebuilt, so
		/// events added to the list after that read are not found by name.
		/// </summary>
		Dictionary<string, PageEvent> _allPageEvents;
		readonly List<PageEvent> _allPageEventsList = new List<PageEvent>();
		readonly List<IClientId> _allClientIds = new List<IClientId>();

		#endregion

		#region Control State

		/// <summary>
		/// The position of each control in this list is its slot in the serialized control state,
		/// so Base64ToControlState needs the same registration order as the request that wrote it.
		/// </summary>
		readonly List<IHasControlState> _controlsRequiringControlState = new List<IHasControlState>();

		#endregion

		readonly CSSObfuscator _cssObfuscator;
		/// <summary>
		/// Next numeric suffix for each prefix character used by GetNextUniqueId.
		/// </summary>
		readonly Dictionary<char, int> _uniqueIdIndexes = new Dictionary<char, int>();
		/// <summary>
		/// Maps a default unique ID to its short form, so a control gets the same short ID on every
		/// call.
		/// </summary>
		readonly Dictionary<string, string> _uniqueIds = new Dictionary<string, string>();

		#region Configuration

		/// <summary>
		/// Null means the page defers to the "ta.turbo/pages" configuration section and then to the
		/// debugging default; see GetConfigOptimizationProperty and GetConfigProperty.
		/// </summary>
		bool? _optimizeStyles;
		bool? _optimizeScripts;
		bool? _combineScripts;
		bool? _combineStyles;
		bool? _optimizeIDs;
		bool? _serveScriptsAsResources;
		bool? _serveStylesAsResources;

		#endregion

		#region Load and Init

		/// <summary>
		/// Set at the end of InitPage. After that, AddIncludes ignores new includes and
		/// ProcessRequest resets state instead of initializing.
		/// </summary>
		internal bool _initDone = false;

		#endregion

		#region Browser

		BrowserType _browserType;

		#endregion

		#region Init (Events)

		event EventHandler AdditionalPreInit;

		#endregion

		#region Init (URL)

		internal string _url;

		#endregion

		#region Init (Static Helper Functions)

		/// <summary>
		/// Captures everything up to the last slash; for example, "~/css/site.css" gives "~/css/".
		/// </summary>
		static Regex rgxGetPath = new Regex("^.*/");

		#endregion

		#region Process Request

		/// <summary>
		/// Starts true so the load loop runs at least once; ProcessRequest_Reset sets it back to
		/// true.
		/// </summary>
		bool _loadAgain = true;
		List<PostScenario> _temporaryScenarios = new List<PostScenario>();
		StateBag _controlState = new StateBag();
		/// <summary>
		/// Copy of the page's control state taken right after initialization; Reset restores it at
		/// the start of each later request.
		/// </summary>
		readonly Dictionary<string, object> _controlStateForReset = new Dictionary<string, object>();
		/// <summary>
		/// Startup scripts keyed by name; reset replaces the dictionary, so scripts never carry
		/// over between requests.
		/// </summary>
		Dictionary<string, string> _startupScripts = new Dictionary<string, string>();

		#endregion

		#region State / Serialization

		bool? _isValid = null;
		/// <summary>
		/// Null when the request carried no JS cookie; see ProcessRequest_DetermineJavaScript.
		/// </summary>
		bool? _javaScript = null;
		readonly JSObfuscator _jsObfuscator = new JSObfuscator();

		PostScenario _currentScenario = null;
		BaseValidator[] _currentValidators = null;
		readonly Dictionary<string, object> _pageItems = new Dictionary<string, object>();
		/// <summary>
		/// Counts completed passes of the load loop within this request.
		/// </summary>
		int _loadIteration = 0;
		IEventHandler _eventTarget = null;
		string _eventName = null;
		/// <summary>
		/// Set when an exception other than a thread abort leaves ProcessRequest.
		/// </summary>
		internal bool _error = false;

		#endregion

		public TPage() {
			_globalControls = new ControlCollection<GlobalControlReference>(_specialContainer);
			_controlReferenceGroups = new ControlCollection<ControlReferenceGroup>(_specialContainer);
			_scenarios = new ScenarioCollection(_specialContainer);
			EnableViewState = false;
			_cssObfuscator = new CSSObfuscator(JSObfuscator);
		}

		[ DefaultValue(false) ]
		public bool ForceControlsToRenderOwnStateFields { get; set; }

		[ DefaultValue(false) ]
		public bool CustomElementSearchEnabled { get; set; }

		/// <summary>
		/// When true, the page serializes its registered control state into the ClientState of Page
		/// and reads it back from __VIEWSTATE; when false, ClientState is set to null.
		/// </summary>
		[DefaultValue(false)]
		public override bool EnableViewState {
			get { return base.EnableViewState; }
			set { base.EnableViewState = value; }
		}

		/// <summary>
		/// Takes the request path after UrlHelper.EnsureNoDefaultPage, resolves it and appends "?".
		/// The overload below supplies "&amp;" as the separator for later parts.
		/// </summary>
		public virtual string GetReplacementForHash() {
			var s = TELLAVEL.Web.Utils.UrlHelper.EnsureNoDefaultPage(Request.Path);
			s = ResolveUrl(s);
			return String.Concat(s, "?");
		}

		public virtual string GetReplacementForHashAfterQuestionMark() {
			return "&";
		}

		/// <summary>
		/// Looks up the TControl registry by UniqueID first and falls back to the normal ID search
		/// of Page only when nothing is registered under that key.
		/// </summary>
		public override Control FindControl(string id) {
			TControl c;
			if(_controls.TryGetValue(id, out c))
				return c;
			return base.FindControl(id);
		}

		public string PrepareScript(string script) {
			if(script == null)
				throw new ArgumentNullException("script");
			if(Current == null)
				return script;
			return Current.JSObfuscator.Obfuscate(script, Current.OptimizeScripts);
		}

		/// <summary>
		/// Unlike PrepareScript, this dereferences Current with no check, so it works only during a
		/// TPage request.
		/// </summary>
		public string PrepareCSSValues(string value) {
			return Current.CSSObfuscator.ObfuscateValues(value, Current.OptimizeStyles);
		}

		/// <summary>
		/// Walks every control and, in each non-empty literal, collects replacements for id/class
		/// values and for script and style bodies. It applies them in one ReplaceCustom call, so
		/// that every position refers to the text as it was before any change.
		/// </summary>
		void Init_OptimizeResourcesInLiterals() {
			this.ForEachRecursive(c => {
				if(c is LiteralControl) {
					var lc = (LiteralControl)c;
					if(String.IsNullOrEmpty(lc.Text))
						return;
					var mc = _rgxFindIdsAndClasses.Matches(lc.Text);
					var newStrings = from Match m in mc select Tuple.Create<StringPosition, string>(m.Groups["Value"], CSSObfuscator.ObfuscateValues(m.Groups["Value"].Value, OptimizeStyles));
					mc = _rgxFindScriptsAndStyles.Matches(lc.Text);
					newStrings = newStrings.Concat(from Match m in mc select Tuple.Create<StringPosition, string>(m.Groups["Value"], (m.Groups["Type"].Value.Equals("script", StringComparison.CurrentCultureIgnoreCase) ? (IObfuscator)JSObfuscator : (IObfuscator)CSSObfuscator).Obfuscate(m.Groups["Value"].Value, m.Groups["Type"].Value.Equals("script", StringComparison.CurrentCultureIgnoreCase) ? OptimizeScripts : OptimizeStyles)));
					lc.Text = lc.Text.ReplaceCustom(newStrings);
				}
			});
		}

		#region (styles)

		static string Init_Styles_MakeUrl(string contents) {
			var cc = CombinedContent.Get(contents, "text/css");
			return DoResolveUrl(String.Format("~/TurboResource.axd?k={0}", cc.Key));
		}

		/// <summary>
		/// The cache key joins the request path and the include hash, so pages with different
		/// includes get separate entries. With debugging on, the markup is rebuilt on every call.
		/// Init_Scripts runs earlier and also inserts at index 0, so styles end up above the script
		/// includes; the page needs a server-side head.
		/// </summary>
		void Init_Styles() {
			var key = "Styles" + Request.Path + IncludesHashCode;
			if(Context.IsDebuggingEnabled || Cache[key] == null)
				Cache[key] = Init_Styles_Get();
			_stylesControl.Text = (string)Cache[key];
			Page.Header.Controls.AddAt(0, _stylesControl);
		}

		/// <summary>
		/// The URL callback prefixes the handler path with the builder's _lastPath. For example, a
		/// last directory of "~/css/" gives "~/css/TurboResource.axd?k=…", where the default
		/// builder uses the root path.
		/// </summary>
		string Init_Styles_Get() {
			var builder = new StylesBuilder(
				CSSObfuscator, 
				CombineStyles, 
				OptimizeStyles, 
				ServeStylesAsResources, 
				(ib, contents) => {
					var stb = (StylesBuilder)ib;
					var cc = CombinedContent.Get(contents, "text/css");
					return DoResolveUrl(String.Format("{1}TurboResource.axd?k={0}", cc.Key, stb._lastPath));
				}
			);
			Init_Styles_Includes(builder);
			return builder.Includes;
		}

		void Init_Styles_Includes(StylesBuilder stb) {
			foreach(var si in AllIncludes) {
				if(!IncludeBrowserIsMatch(si))
					continue;
				if(!(si is IStyleInclude))
					continue;
				var path = "";
				// Only file includes that are not resource includes supply a directory; for every
				// other include the path stays "".
				if(!(si is BaseResourceInclude) && si is BaseFileInclude) {
					path = rgxGetPath.Match(((BaseFileInclude)si).Src).Value;
				}
				// Content and URL are passed as delegates, so each is read only if the builder
				// calls for it.
				stb.Append(si.Combine, si.Optimize, path, () => si.Content, () => si.GetClientUrl());
			}
		}

		#endregion

		#region Properties

		internal List<PageEvent> AllPageEventsList {
			get { return _allPageEventsList; }
		}

		internal Dictionary<string, PageEvent> AllPageEvents {
			get {
				if(_allPageEvents == null) {
					_allPageEvents = new Dictionary<string, PageEvent>();
					foreach(var e in AllPageEventsList)
						_allPageEvents[e.UniqueID] = e;
				}
				return _allPageEvents;
			}
		}

		internal List<IClientId> AllClientIds {
			get { return _allClientIds; }
		}

		/// <summary>
		/// Setting true also registers the includes of the empty scenario. Setting false only
		/// clears the flag.
		/// </summary>
		internal bool EmptyScenarioUsed {
			get { return _emptyScenarioUsed; }
			set {
				_emptyScenarioUsed = value;
				if(value && _psEmpty != null) {
					_psEmpty.DoRegisterIncludes();
				}
			}
		}

		internal Control SpecialContainer {
			get { return _specialContainer; }
		}

		internal List<Manager> Managers {
			get { return _managers; }
		}

		internal List<TurboProgress> ProgressControls {
			get { return _progressControls; }
		}

		internal List<BaseValidator> Validators {
			get { return _validators; }
		}

		/// <summary>
		/// Validation runs when there is no scenario or when the scenario asks for it.
		/// </summary>
		bool NeedValidation {
			get { return CurrentScenario == null || CurrentScenario.CausesValidation; }
		}

		/// <summary>
		/// Sums the hash codes of all includes in a long, modulo Int32.MaxValue, so the result fits
		/// in an int. Order does not matter; for example, hash codes 5 and 7 give 12 in either
		/// order.
		/// </summary>
		int IncludesHashCode {
			get {
				long hashCode = 0;
				foreach(var include in AllIncludes) {
					hashCode = (hashCode + include.GetHashCode()) % Int32.MaxValue;
				}
				return (int)hashCode;
			}
		}

		protected internal StateBag ControlState {
			get { return _controlState; }
		}

		public StateBag GetStateBag() {
			return _controlState;
		}

		#endregion

		#region Control State

		/// <summary>
		/// For each registered control, writes a flat array of alternating keys and values. For
		/// example, a bag {a:1, b:2} becomes ["a",1,"b",2]. The outer array is ordered like
		/// _controlsRequiringControlState, and LosFormatter turns it into a string.
		/// </summary>
		string ControlStateToBase64() {
			var o = new object[_controlsRequiringControlState.Count];
			for(var i = 0; i < _controlsRequiringControlState.Count; i++) {
				var c = _controlsRequiringControlState[i];
				var sb = c.GetStateBag();
				// Each value goes with its key, so that keys added later take no other key's value.
				var o2 = new object[sb.Count * 2];
				var j = 0;
				foreach(string key in sb.Keys) {
					o2[j++] = key;
					o2[j++] = sb[key];
				}
				o[i] = o2;
			}

			using(var sw = new StringWriter()) {
				CreateControlStateFormatter().Serialize(sw, o);
				return sw.ToString();
			}
		}

		/// <summary>
		/// MAC is enabled and keyed with ViewStateUserKey. The write and read paths both use this
		/// method, so they agree on the settings.
		/// </summary>
		LosFormatter CreateControlStateFormatter() {
			return new LosFormatter(true, ViewStateUserKey);
		}

		/// <summary>
		/// Assumes the posted array has a slot for each control registered now, in the same order.
		/// Posted pairs overwrite keys in each existing bag, and keys absent from the post keep
		/// their current values.
		/// </summary>
		void Base64ToControlState(string base64) {
			var o = (object[])CreateControlStateFormatter().Deserialize(base64);
			for(var i = 0; i < _controlsRequiringControlState.Count; i++) {
				var c = _controlsRequiringControlState[i];
				var o2 = (object[])o[i];
				var sb = c.GetStateBag();
				for(var j = 0; j < o2.Length; j += 2)
					sb[(string)o2[j]] = o2[j + 1];
			}
		}

		#endregion

		#region Override Hidden Methods

		[Obsolete("Do not use", true)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public sealed override void RegisterClientScriptBlock(string key, string script) { throw new NotSupportedException(); }

		/// <summary>
		/// ProcessRequest drives the lifecycle itself, so these standard Page lifecycle and state
		/// members throw NotSupportedException. The ones that only forward to base are kept hidden
		/// from editors.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void LoadControlState(object savedState) { throw new NotSupportedException(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void DataBind() { throw new NotSupportedException(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void DataBind(bool raiseOnDataBinding) { throw new NotSupportedException(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void DataBindChildren() { throw new NotSupportedException(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override NameValueCollection DeterminePostBackMode() { throw new NotSupportedException(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool EnableEventValidation {
			get { return base.EnableEventValidation; }
			set { base.EnableEventValidation = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void EnsureChildControls() { base.EnsureChildControls(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Focus() { throw new NotSupportedException(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void FrameworkInitialize() { base.FrameworkInitialize(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override IDictionary GetDesignModeState() { throw new NotSupportedException(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool HasControls() { return base.HasControls(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override object LoadPageStateFromPersistenceMedium() { throw new NotSupportedException(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void LoadViewState(object savedState) { throw new NotSupportedException(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Control NamingContainer {
			get { return base.NamingContainer; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void OnDataBinding(EventArgs e) { throw new NotSupportedException(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void OnInitComplete(EventArgs e) { throw new NotSupportedException(); }

		/// <summary>
		/// Sealed so a subclass cannot bypass the base Load event; ProcessRequest_Load may call it
		/// several times in one request.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected sealed override void OnLoad(EventArgs e) { base.OnLoad(e); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void OnLoadComplete(EventArgs e) { throw new NotSupportedException(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event EventHandler PreInit;

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void OnPreInit(EventArgs e) { base.OnPreInit(e); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void OnPreLoad(EventArgs e) { throw new NotSupportedException(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void OnPreRender(EventArgs e) { throw new NotSupportedException(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void OnPreRenderComplete(EventArgs e) { throw new NotSupportedException(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void OnSaveStateComplete(EventArgs e) { throw new NotSupportedException(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override PageStatePersister PageStatePersister { get { throw new NotSupportedException(); } }

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void RaisePostBackEvent(IPostBackEventHandler sourceControl, string eventArgument) { throw new NotSupportedException(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void RegisterRequiresRaiseEvent(IPostBackEventHandler control) { throw new NotSupportedException(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override object SaveViewState() { throw new NotSupportedException(); }

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override object SaveControlState() { throw new NotSupportedException(); }

		#endregion

		#region main rendering

		/// <summary>
		/// JSON goes out only for a Turbo post whose scenario is in Ajax mode; form posts and Turbo
		/// posts in page mode render full HTML.
		/// </summary>
		public override void RenderControl(HtmlTextWriter writer) {
			if(IsTurboPost && CurrentScenario != null && CurrentScenario.PostMode == PostMode.Ajax)
				RenderControl_Ajax(writer);
			else {
				RenderControl_Page(writer);
			}
		}

		#region (ajax)

		void RenderControl_Ajax(HtmlTextWriter writer) {

			Response.ContentType = "text/json; charset=utf-8";
			// Prevent the browser making the other requests hang for one second and two errors in firebug in debug mode (before Response.End)
			Response.AddHeader("Connection", "close");

			var jw = new JsonWriter(writer) {
				ExternalStringsVariable = JSObfuscator.ObfuscateId("__JE", OptimizeScripts)
			};

			jw.StartObject();
			// Reading IsValid runs validation now if it has not run yet in this request.
			if(!IsValid) {
				RenderControl_Ajax_Validators(jw);
			}
			else {
				RenderControl_Ajax_Results(jw);
			}
			jw.EndObject();

			foreach(var s in jw.ExternalStrings) {
				writer.Write("<!>");
				writer.Write(s);
			}

		}

		/// <summary>
		/// Property order is E, H, O, U, M, C, S, R. Item1 of the scenario's return set holds
		/// control references and Item2 holds the update panels whose contents go back.
		/// </summary>
		void RenderControl_Ajax_Results(JsonWriter jw) {

			RenderControl_Ajax_Results_ControlState(jw);
			RenderControl_Ajax_Results_HashString(jw);

			var gr = CurrentScenario.GetAllReturnControls();

			RenderControl_Ajax_Results_Controls(jw, gr.Item1);
			RenderControl_Ajax_Results_UpdatePanels(jw, gr.Item2);
			RenderControl_Ajax_Results_Result(jw, ResultMain, "M");
			RenderControl_Ajax_Results_Result(jw, ResultCustom, "C");
			RenderControl_Ajax_Results_Scenarios(jw);
			RenderControl_Ajax_Results_Scripts(jw, gr.Item2);

		}

		/// <summary>
		/// E appears only when view state is on and the scenario asks for control state back.
		/// </summary>
		void RenderControl_Ajax_Results_ControlState(JsonWriter jw) {
			if(EnableViewState && CurrentScenario.ReturnControlState) {
				jw.PropertyName("E");
				jw.Value(ControlStateToBase64());
			}
		}

		/// <summary>
		/// If code has not set ResultHashString, it joins the non-empty provider parts with
		/// "&amp;". For example, "a=1", "" and "b=2" give "a=1&amp;b=2". The joined value is
		/// stored, so later reads in this request see it.
		/// </summary>
		void RenderControl_Ajax_Results_HashString(JsonWriter jw) {
			if(CurrentScenario.ReturnHashString) {
				if(ResultHashString == null) {
					var sb = new StringBuilder();
					foreach(var p in HashStringProviders) {
						if(!String.IsNullOrEmpty(p.HashStringPart)) {
							if(sb.Length > 0)
								sb.Append("&");
							sb.Append(p.HashStringPart);
						}
					}
					ResultHashString = sb.ToString();
				}
				jw.PropertyName("H");
				jw.Value(ResultHashString);
			}
		}

		/// <summary>
		/// Writes O whenever the list is non-empty, even if every entry is skipped. References with
		/// Anything false or a non-TControl target write nothing.
		/// </summary>
		void RenderControl_Ajax_Results_Controls(JsonWriter jw, List<BaseControlReference> list) {
			if(list.Count > 0) {
				jw.PropertyName("O");
				jw.StartArray();
				foreach(var control in list) {
					if(!control.Anything)
						continue;
					var baseControl = control.Control as TControl;
					if(baseControl == null)
						continue;
					baseControl.SaveState(jw, control);
				}
				jw.EndArray();
			}
		}

		void RenderControl_Ajax_Results_UpdatePanels(JsonWriter jw, List<UpdatePanel> list) {
			if(list.Count > 0) {
				jw.PropertyName("U");
				jw.StartArray();
				foreach(var up in list) {
					up.Serialize(jw);
				}
				jw.EndArray();
			}
		}

		void RenderControl_Ajax_Results_Scenarios(JsonWriter jw) {
			if(_temporaryScenarios.Count > 0) {
				jw.PropertyName("S");
				jw.StartArray();
				foreach(var ps in _temporaryScenarios) {
					ps.Serialize(jw);
				}
				jw.EndArray();
			}
		}

		/// <summary>
		/// The writer serializes the result directly. If that throws, the SerializeResult handler
		/// writes it instead, and with no handler attached the call fails with
		/// InvalidOperationException.
		/// </summary>
		void RenderControl_Ajax_Results_Result(JsonWriter jw, object result, string propShortName) {
			if(result != null) {
				jw.PropertyName(propShortName);
				try {
					jw.Value(result);
				}
				catch {
					if(SerializeResult != null) {
						var args = new SerializeEventArgs() {
							Writer = jw,
							Entry = result
						};
						SerializeResult(this, args);
					}
					else {
						throw new InvalidOperationException("Failed to output the result. The result is not serializable and there is no serializer attached.");
					}
				}
			}
		}

		/// <summary>
		/// Client-ID scripts are sent again only for controls inside a returned update panel. Each
		/// script is added once, at its first enclosing panel. Manager-assigned IDs follow the same
		/// rule, and then all startup scripts follow. Everything passes through PrepareScript.
		/// </summary>
		void RenderControl_Ajax_Results_Scripts(JsonWriter jw, IEnumerable<UpdatePanel> updatePanels) {
			var knownClientIds = new List<string>();
			string script;
			foreach(var cid in AllClientIds) {
				script = cid.GetScript();
				foreach(var up in updatePanels) {
					if(script != null && up.IsAscendantOf(cid.Control)) {
						knownClientIds.Add(script);
						break;
					}
				}
			}
			foreach(var m in Managers) {
				Control subjectControl;
				foreach(var cidKey in m.AssignedClientIds) {
					subjectControl = m.FindControlGlobal(cidKey);
					script = AssignedClientId.GetResolvedControlScript(m.ClientScriptVariablePrefix + cidKey, m.FindControlGlobal(cidKey));
					foreach(var up in updatePanels) {
						if(script != null && up.IsAscendantOf(subjectControl)) {
							knownClientIds.Add(script);
							break;
						}
					}
				}
			}
			// R is left out when there is nothing to run.
			if(_startupScripts.Count + knownClientIds.Count > 0) {
				jw.PropertyName("R");
				jw.StartArray();
				foreach(var s in knownClientIds)
					jw.Value(PrepareScript(s));
				foreach(var s in _startupScripts.Values)
					jw.Value(PrepareScript(s));
				jw.EndArray();
			}

		}

		#endregion

		#region (ajax validation)

		/// <summary>
		/// Lists every current validator as {I: client ID, V: IsValid}. Validate stops at the first
		/// failing validator, so validators after it report whatever IsValid they already held.
		/// </summary>
		void RenderControl_Ajax_Validators(JsonWriter jw) {
			jw.PropertyName("V");
			jw.StartArray();
			foreach(var v in CurrentValidators) {
				jw.StartObject();
				jw.PropertyName("I");
				jw.Value(v.ClientID);
				jw.PropertyName("V");
				jw.Value(v.IsValid);
				jw.EndObject();
			}
			jw.EndArray();
		}

		#endregion

		#region (page)

		/// <summary>
		/// Control state is written into ClientState, the cookie script is registered and the
		/// startup literal is filled, all before the base render that outputs them.
		/// </summary>
		void RenderControl_Page(HtmlTextWriter writer) {
			RenderControl_Page_ControlState();
			RenderControl_Page_UniqueCookies();
			RenderControl_Page_StartupScripts();
			base.RenderControl(writer);
		}

		/// <summary>
		/// The text is cleared when there are no scripts, so a previous request's scripts do not
		/// render again on this reused instance.
		/// </summary>
		void RenderControl_Page_StartupScripts() {
			if(_startupScripts.Count > 0) {
				using(var scb = Init_Scripts_CreateBuilder()) {
					foreach(var script in _startupScripts.Values)
						scb.Append(true, true, () => script);
					_loadScriptStartupControl.Text = scb.Includes;
				}
			}
			else
				_loadScriptStartupControl.Text = "";
		}

		/// <summary>
		/// Sets the private ClientState of Page through reflection: the serialized control state,
		/// or null when view state is off.
		/// </summary>
		void RenderControl_Page_ControlState() {
			if(EnableViewState) {
				Base.ClientState.SetValue(this, ControlStateToBase64(), null);
			}
			else {
				Base.ClientState.SetValue(this, null, null);
			}
		}

		/// <summary>
		/// Registers one script block that passes InitCookies an object with each registered cookie
		/// name mapped to null.
		/// </summary>
		void RenderControl_Page_UniqueCookies() {
			if(_uniqueCookies.Count > 0) {
				var sb = new StringBuilder();
				sb.Append(JSObfuscator.Obfuscate("TELLAVEL.Turbo.Common.InitCookies(", OptimizeScripts));
				var jw = new JsonWriter(sb);
				jw.StartObject();
				foreach(var cn in _uniqueCookies) {
					jw.PropertyName(cn);
					jw.Null();
				}
				jw.EndObject();
				sb.Append(");");
				ClientScript.RegisterClientScriptBlock(GetType(), "Turbo_UniqueCookies", sb.ToString(), true);
			}
		}

		#endregion

		#endregion

		#region Static Properties

		/// <summary>
		/// Null outside an HTTP request or when the current handler is not a TPage; static helpers
		/// such as AddControl and DoResolveUrl rely on this.
		/// </summary>
		public static TPage Current {
			get {
				if(HttpContext.Current == null)
					return null;
				return HttpContext.Current.Handler as TPage;
			}
		}

		/// <summary>
		/// Works only during a TPage request, because Current is dereferenced with no check.
		/// </summary>
		public static PostScenario Scenario { get { return Current.CurrentScenario; } }

		#endregion
		
		#region State Properties

		/// <summary>
		/// Both the trigger (__T) and the event name (__N) must be non-empty; Request[] looks in
		/// the query string, form, cookies and server variables.
		/// </summary>
		public bool IsTurboPost {
			get { return !String.IsNullOrEmpty(Request["__T"]) && !String.IsNullOrEmpty(Request["__N"]); }
		}

		/// <summary>
		/// Any form post that lacks the Turbo fields counts, so an ordinary WebForms-style submit
		/// lands here.
		/// </summary>
		public bool IsFormPost {
			get { return !IsTurboPost && Request.Form.Count > 0; }
		}

		/// <summary>
		/// Asks the event target for its scenario, using the event name and argument, and wraps the
		/// answer in CurrentPostScenario. Only a non-null answer is cached, so a null one is
		/// recomputed on each read until ProcessRequest_Reset clears the cache.
		/// </summary>
		public PostScenario CurrentScenario { 
			get {
				if(_currentScenario == null &&
					(IsTurboPost || IsFormPost) &&
					EventTarget != null) {
					var s = EventTarget.GetCurrentScenario(EventName, EventArgument);
					if(s != null) {
						_currentScenario = new CurrentPostScenario(s);
					}
				}
				return _currentScenario; 
			} 
		}

		/// <summary>
		/// Throws unless IsPostBack was set by ProcessRequest_DeterminePostBack. With validation
		/// groups, enabled ungrouped validators are kept along with those in a listed group. For
		/// example, groups {"A"} keep validators in "" and "A" and drop those in "B". The array is
		/// cached until reset.
		/// </summary>
		public BaseValidator[] CurrentValidators {
			get {
				if(!IsPostBack)
					throw new InvalidOperationException(
						"Can't get CurrentValidators if there is no post back (because there is nothing to validate).");
				if(_currentValidators == null) {
					var l = new List<BaseValidator>();
					if(CurrentScenario == null || CurrentScenario.ValidationGroups.Count == 0) {
						foreach(var v in Validators) {
							if(v.Enabled) l.Add(v);
						}
					}
					else {
						foreach(var v in Validators) {
							if(v.Enabled && (String.IsNullOrEmpty(v.Group) || CurrentScenario.ValidationGroups.Contains(v.Group))) 
								l.Add(v);
						}
					}
					_currentValidators = l.ToArray();
				}
				return _currentValidators;
			} 
		}

		/// <summary>
		/// Computed once per request. It is true without running any validator when the scenario
		/// has CausesValidation false.
		/// </summary>
		public bool IsValid {
			get {
				if(!_isValid.HasValue) {
					_isValid = true;
					if(NeedValidation) {
						_isValid = Validate();
					}
				}
				return _isValid.Value;
			}
		}

		/// <summary>
		/// For Turbo posts, __T names the page's UniqueID or a control found by FindControl. The
		/// match counts only if it is attached to a page and implements IEventHandler. For form
		/// posts, the target is the first registered BaseCommandControl whose UniqueID appears as a
		/// form key, such as a submit button's name. Only a non-null target is cached.
		/// </summary>
		public IEventHandler EventTarget {
			get {
				if(!IsTurboPost && !IsFormPost)
					throw new TurboRequestException("EventTarget not available during a non-post request.");
				if(_eventTarget == null) {
					if(IsTurboPost) {
						var trigger = Request["__T"];
						if(!String.IsNullOrEmpty(trigger)) {
							// A PageEvent posts with the page itself as its trigger.
							var c = trigger == UniqueID ? this : FindControl(trigger);
							if(c != null && c.Page != null) {
								_eventTarget = c as IEventHandler;
							}
						}
					}
					else if(IsFormPost) {
						foreach(var c in _controls.Values) {
							if(c is BaseCommandControl && Request.Form[c.UniqueID] != null) {
								_eventTarget = c;
								break;
							}
						}
					}
				}
				return _eventTarget;
			}
		}

		/// <summary>
		/// A Turbo post takes its event name from __N. A form post takes it from the
		/// DefaultEventAttribute on the target's type, and the name stays null when that attribute
		/// is absent.
		/// </summary>
		public string EventName {
			get {
				if(!IsTurboPost && !IsFormPost)
					throw new InvalidOperationException("EventName not available during non-post request.");
				if(_eventName == null) {
					if(IsTurboPost) {
						_eventName = Request["__N"];
					}
					else if(IsFormPost && EventTarget != null) {
						var o = EventTarget.GetType().GetCustomAttributes(typeof(DefaultEventAttribute), true);
						if(o.Length > 0)
							_eventName = ((DefaultEventAttribute)o[0]).Name;
					}
				}
				return _eventName;
			}
		}

		public string EventArgument {
			get {
				return Request["__A"];
			}
		}

		public bool? JavaScript { get { return _javaScript; } }

		/// <summary>
		/// Only true is accepted. Setting it while OnLoad runs makes ProcessRequest_Load run one
		/// more state-load and OnLoad pass.
		/// </summary>
		public bool LoadAgain {
			get { return _loadAgain; }
			set {
				if(!value)
					throw new ArgumentException("Can't be false.", "value");
				_loadAgain = true;
			}
		}

		/// <summary>
		/// Zero for the first load pass. It throws for anything but a Turbo post, even though form
		/// posts also run the loop.
		/// </summary>
		public int LoadIteration {
			get {
				if(!IsTurboPost)
					throw new InvalidOperationException(
						"This is not a post back. LoadIteration is not valid during non-postback requests.");
				return _loadIteration;
			}
		}

		/// <summary>
		/// Written as M and C in the Ajax response and cleared to null on each reset.
		/// </summary>
		public object ResultMain { get; set; }
		public object ResultCustom { get; set; }

		public string ResultHashString { get; set; }

		#endregion

		#region Implemented

		public virtual bool IsReusable { get { return true; } }

		/// <summary>
		/// Fallback for results the JSON writer cannot serialize. It is cleared on each reset, so a
		/// handler has to be attached again on every request.
		/// </summary>
		public event EventHandler<SerializeEventArgs> SerializeResult;

		#endregion

		#region Methods

		public override void RegisterStartupScript(string key, string script) {
			RegisterStartupScript(key, script, false);
		}

		/// <summary>
		/// The first script under a key wins unless replaceIfExists is set. Scripts render into the
		/// load startup literal for page responses and into R for Ajax responses.
		/// </summary>
		public void RegisterStartupScript(string key, string script, bool replaceIfExists) {
			if(key == null)
				throw new ArgumentNullException("key");
			if(script == null)
				throw new ArgumentNullException("script");
			if(!_startupScripts.ContainsKey(key) || replaceIfExists)
				_startupScripts[key] = script;
		}

		/// <summary>
		/// Returns the request's non-empty cookie value or else the default. It always writes the
		/// cookie back with the given expiry and registers the name for the client InitCookies
		/// call.
		/// </summary>
		public string UniqueCookie(string name, string defaultValue, DateTime expires) {
			string value = defaultValue;
			_uniqueCookies.Add(name);
			if(Request.Cookies[name] != null && !String.IsNullOrEmpty(Request.Cookies[name].Value))
				value = Request.Cookies[name].Value;
			Response.Cookies.Add(new HttpCookie(name, value) { Expires = expires });
			return value;
		}

		/// <summary>
		/// Runs only validators marked IsServerValidated and returns false at the first one that
		/// fails, leaving the rest untouched.
		/// </summary>
		public bool Validate() {
			foreach(var v in CurrentValidators) {
				if(!v.IsServerValidated) continue;
				v.Validate();
				if(!v.IsValid)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Looks up the PageEvent by its UniqueID and raises it with the argument; an unknown name
		/// throws TurboRequestException.
		/// </summary>
		public virtual void RaiseEvent(string name, string argument) {
			var e = GetPageEvent(name);
			e.Raise(argument);
		}

		/// <summary>
		/// Only the name is used to find the scenario; the argument plays no part.
		/// </summary>
		public PostScenario GetCurrentScenario(string name, string argument) {
			var e = GetPageEvent(name);
			return e.PostScenario;
		}

		#endregion

		#region Methods (Static)

		/// <summary>
		/// Ignored outside a TPage request; a second control with the same UniqueID replaces the
		/// first.
		/// </summary>
		internal static void AddControl(TControl baseControl) {
			if(Current == null)
				return;
			Current._controls[baseControl.UniqueID] = baseControl;
		}

		#endregion

		#region OptimizedIDs

		/// <summary>
		/// Returns the prefix character followed by its counter. For example, 'c' gives "c0", then
		/// "c1", and so on.
		/// </summary>
		string GetNextUniqueId(char c) {
			int i;
			if(!_uniqueIdIndexes.TryGetValue(c, out i))
				i = 0;
			var result = c + i++.ToString();
			_uniqueIdIndexes[c] = i;
			return result;
		}

		/// <summary>
		/// The ref parameter lets a caller keep its short ID. A non-null value is returned as it
		/// is. A null value is looked up by the default ID and is allocated only if missing, so for
		/// example "ctl00$Name" gets "c0" once and keeps it. When optimization is off at either
		/// level, the default ID is returned.
		/// </summary>
		internal static string GetOptimizedUniqueId(ref string uniqueId, string defaultUniqueId, bool optimize, char c) {
			var p = Current;
			if(p != null && p.OptimizeIDs && optimize) {
				if(uniqueId == null && !p._uniqueIds.TryGetValue(defaultUniqueId, out uniqueId)) {
					p._uniqueIds[defaultUniqueId] = uniqueId = p.GetNextUniqueId(c);
				}
				return uniqueId;
			}
			return defaultUniqueId;
		}

		#endregion

		/// <summary>
		/// Ignored once init is done. The second loop carries over the optional dependency pairs
		/// that the collection exposes when enumerated as key/value pairs.
		/// </summary>
		internal void AddIncludes(IncludeCollection includes) {
			if(_initDone)
				return;
			foreach(var i in includes) {
				AllIncludes.Add(i);
			}
			foreach(KeyValuePair<BaseInclude, IEnumerable<BaseInclude>> kvp in (IEnumerable<KeyValuePair<BaseInclude, IEnumerable<BaseInclude>>>)includes) {
				AllIncludes.AddOptionalIncludeDependency(kvp.Key, kvp.Value);
			}
		}

		internal void AddIncludes(List<BaseInclude> includes) {
			if(_initDone)
				return;
			foreach(var i in includes) {
				AllIncludes.Add(i);
			}
		}

		/// <summary>
		/// An include with no browser value matches every browser. Otherwise its flags must contain
		/// every bit of the current type. For example, an include value of 3 matches a browser
		/// value of 2 (3 &amp; 2 = 2) but not 4 (3 &amp; 4 = 0).
		/// </summary>
		bool IncludeBrowserIsMatch(BaseInclude si) {
			var bt = si.BrowserType;
			if(bt.HasValue)
				return (si.BrowserType.Value & BrowserType) == BrowserType;
			return true;
		}

		/// <summary>
		/// Order of precedence: the page-level value, then the value from the "ta.turbo/pages"
		/// section, and then on only when debugging is off. This needs HttpContext.Current.
		/// </summary>
		bool GetConfigOptimizationProperty(bool? pageLevelSetting, Func<PagesSection, bool?> configLevel) {
			if(pageLevelSetting.HasValue)
				return pageLevelSetting.Value;
			var section = ConfigurationManager.GetSection("ta.turbo/pages") as PagesSection;
			if(section != null) {
				var r = configLevel(section);
				if(r.HasValue)
					return r.Value;
			}
			return !HttpContext.Current.IsDebuggingEnabled;
		}

		/// <summary>
		/// Unlike the optimization flags, a missing section falls back to the default values of a
		/// fresh PagesSection instead of the debugging flag.
		/// </summary>
		bool GetConfigProperty(bool? pageLevelSetting, Func<PagesSection, bool> configLevel) {
			if(pageLevelSetting.HasValue)
				return pageLevelSetting.Value;
			var section = ConfigurationManager.GetSection("ta.turbo/pages") as PagesSection;
			if(section == null)
				section = new PagesSection();
			return configLevel(section);
		}

		/// <summary>
		/// The order matters. Special controls are added before InitRecursive so they initialize
		/// with the tree. Literal rewriting runs after init, and named-anchor includes are added
		/// before Init_Includes collects them. The reset snapshot is taken before script building,
		/// and scripts are built before styles so the styles land above them in the header.
		/// </summary>
		void InitPage() {
			Init_BrowserType();

			// FrameworkInitialize
			FrameworkInitialize();
			Base.InitializeThemes.Invoke(this, new object[] { });
			Base.ApplyMasterPage.Invoke(this, new object[] { });
			if(Base.WireupAutomaticEvents != null)
				Base.WireupAutomaticEvents.Invoke(this, new object[] { });
			// Marks PreInit work complete in Page before OnPreInit runs; this is skipped when the
			// field does not exist.
			Base._preInitWorkComplete?.SetValue(this, true);
			Base.OnPreInit.Invoke(this, new object[] { EventArgs.Empty });
			EventHandler eh;
			// Each pass takes the current handlers and clears the event, so a handler attached
			// while the others run is raised on the next pass. The loop ends after a pass that
			// attaches nothing.
			while((eh = AdditionalPreInit) != null) {
				AdditionalPreInit = null;
				eh(this, EventArgs.Empty);
			}

			Init_SpecialControls();

			Base.InitRecursive.Invoke(
				this, new object[] {
					null
				});

			Init_OptimizeResourcesInLiterals();

			Init_NamedAnchors();
			Init_Includes();

			// SaveForReset (cases in which the rendered version wont be used)
			SaveForReset();
			// Controls also needs to save this state
			foreach(var c in _controls.Values) {
				c.SaveForReset();
			}

			Init_Scripts();
			Init_Styles();

			_initDone = true;
		}

		#region Init POST

		/// <summary>
		/// A scenario that posts with GET reads the query string; everything else reads the form.
		/// The chosen collection goes into the private request collection of Page, and IsPostBack
		/// becomes true only if that collection is non-empty.
		/// </summary>
		void ProcessRequest_DeterminePostBack() {
			var nvc = Request.Form;
			if(CurrentScenario != null && CurrentScenario.HttpVerb == HttpVerb.Get) {
				nvc = Request.QueryString;
			}
			if(nvc.Count > 0)
				Base._requestValueCollection.SetValue(this, nvc);
			else
				Base._requestValueCollection.SetValue(this, null);
			Base.isPostBack?.SetValue(this, nvc.Count > 0);
		}

		/// <summary>
		/// Post requests run the state load and OnLoad repeatedly while code keeps setting
		/// LoadAgain. Other requests run OnLoad once with no state load.
		/// </summary>
		void ProcessRequest_Load() {
			if(IsTurboPost || IsFormPost) {
				while(_loadAgain) {
					_loadAgain = false;
					ProcessRequest_Load_State();
					OnLoad(EventArgs.Empty);
					_loadIteration++;
				}
			}
			else {
				OnLoad(EventArgs.Empty);
			}
		}

		void ProcessRequest_Load_State() {
			if(CurrentScenario == null)
				return;
			ProcessRequest_Load_State_View();
			ProcessRequest_Load_State_Control();
		}

		/// <summary>
		/// Posted controls load twice. First they load from the hidden _V JSON object, keyed by
		/// client ID. Then they load from the name-value collection, so values in the collection
		/// are applied after the JSON state.
		/// </summary>
		void ProcessRequest_Load_State_View() {
			var nvc = CurrentScenario.HttpVerb == HttpVerb.Get ? Request.QueryString : Request.Form;
			
			var controls = CurrentScenario.GetAllPostControls();

			if(nvc[StateHiddenFieldUniqueId] != null) {
				var dict = new Dictionary<string, BaseControlReference>();
				foreach(var control in controls) {
					dict[control.Control.ClientID] = control;
				}
				using(var sr = new StringReader(nvc[StateHiddenFieldUniqueId])) 
				{
					var jr = new JsonReader(sr);
					// The reader starts before the first token.
					jr.Read();
					jr.Read(JsonToken.StartObject);
					// The loop relies on LoadState leaving the reader on the token after its
					// entry, which is either the next property name or the closing brace.
					while(jr.TokenType == JsonToken.PropertyName) {
						var clientId = (string)jr.Value;
						BaseControlReference control;
						dict.TryGetValue(clientId, out control);

						var baseControl = control == null ? null : control.Control as TControl;
						if(baseControl == null) {
							// Passes over the entry (a control the scenario does not post, as a form
							// post sends the whole field): its name, then its value's tokens.
							var depth = jr.Depth;
							do jr.Read(); while(jr.TokenType != JsonToken.None && jr.Depth >= depth);
							jr.Read();
							continue;
						}
						baseControl.LoadState(control, jr);
					}
					jr.Read(JsonToken.EndObject);
				}
			}

			foreach(var control in controls) {

				var baseControl = control.Control as TControl;
				if(baseControl == null)
					continue;

				baseControl.LoadState(control, nvc);


			}
		}

		/// <summary>
		/// Reads __VIEWSTATE only when view state is on and the scenario sends control state.
		/// </summary>
		void ProcessRequest_Load_State_Control() {
			if(EnableViewState && CurrentScenario.SendControlState)
				Base64ToControlState(Request["__VIEWSTATE"]);
		}

		/// <summary>
		/// A failed validation skips the event, and for Ajax the response then carries the
		/// validator list instead.
		/// </summary>
		void ProcessRequest_Event() {
			if((IsTurboPost || IsFormPost) && IsValid && EventTarget != null && !String.IsNullOrEmpty(EventName)) {
				EventTarget.RaiseEvent(EventName, EventArgument);
			}
		}

		void ProcessRequest_PreRender() {
			ProcessRequest_PreRender_State();
		}

		/// <summary>
		/// A real field is written when there is no scenario or in page mode, unless controls are
		/// forced to render their own fields. It includes only visible controls that have not
		/// rendered their state and do serialize it. The field stays hidden when nothing qualifies
		/// and in Ajax mode.
		/// </summary>
		void ProcessRequest_PreRender_State() {
			var renderARealField = (CurrentScenario == null || CurrentScenario.PostMode == PostMode.Page) && !ForceControlsToRenderOwnStateFields;
			var anySerializedControls = false;
			if(renderARealField) {
				var sb = new StringBuilder();
				var jw = new JsonWriter(sb) { DefaultQuoteType = StringQuoteType.Auto };
				jw.StartObject();
				foreach(var c in _controls.Values) {
					// Visible, not IsRendered: the field comes before the controls, which render later.
					if(c.Visible && !c.IsStateRendered && c.IsStateSerialized()) {
						anySerializedControls = true;
						jw.PropertyName(c.ClientID);
						c.SerializeState(jw);
					}
				}
				jw.EndObject();
				if(anySerializedControls)
					_hidState.Attributes["value"] = sb.ToString();
			}
			_hidState.Visible = renderARealField && anySerializedControls;
		}

		PageEvent GetPageEvent(string name) {
			PageEvent e;
			if(!AllPageEvents.TryGetValue(name, out e)) {
				throw new TurboRequestException("The requested page event name was not found.");
			}
			return e;
		}

		#endregion

		#region Init - Special Controls

		void Init_SpecialControls() {
			Init_SpecialControls_SpecialContainer();

			Init_SpecialControls_StartupScript();

			Init_SpecialControls_EmptyScenario();
			Init_SpecialControls_ViewState();
		}

		void Init_SpecialControls_SpecialContainer() {
			Controls.Add(_specialContainer);
		}

		void Init_SpecialControls_StartupScript() {
			_specialContainer.Controls.Add(_initScriptStartupControl);
			_specialContainer.Controls.Add(_loadScriptStartupControl);
		}

		void Init_SpecialControls_EmptyScenario() {
			Scenarios.Add(_psEmpty);
		}

		/// <summary>
		/// Goes in at index 0 of the first HtmlForm found, so the state field comes before the
		/// form's other content.
		/// </summary>
		void Init_SpecialControls_ViewState() {
			_hidState.Attributes["type"] = "hidden";
			_hidState.Attributes["id"] = StateHiddenFieldUniqueId;
			_hidState.Attributes["name"] = StateHiddenFieldUniqueId;
			this.ForFirstRecursive<HtmlForm>(form => form.Controls.AddAt(0, _hidState));
		}

		#endregion

		#region Init - NamedAnchors

		/// <summary>
		/// Adds the hidden iframe to the form and the named-anchor scripts to Includes. This runs
		/// before Init_Includes, which copies Includes into AllIncludes.
		/// </summary>
		void Init_NamedAnchors() {
			if(NamedAnchorsNeeded) {
				var iframe = new LiteralControl(NamedAnchorsIframeHtml);
				Form.Controls.Add(iframe);
				Includes.Add(Script.Events_Add);
				Includes.Add(Script.Events_Cancel);
				Includes.Add(Script.Elements);
				Includes.Add(Script.String_IsNullOrEmpty);
				Includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.General.NamedAnchors.js", typeof(TPage)));
			}
		}

		#endregion

		#region Init - Includes

		/// <summary>
		/// Page includes are collected first, then each manager's. Each include with dependencies
		/// is then taken in turn. Every dependency that is also present is passed to
		/// EnsureIncludeOrder ahead of it, and the include leaves the working dictionary.
		/// </summary>
		void Init_Includes() {
			AddIncludes(Includes);

			foreach(var m in Managers) {
				AddIncludes(m.Includes);
			}

			// order includes by dependency: last dependencies first
			var allDependencies = new Dictionary<BaseInclude, IEnumerable<BaseInclude>>();
			foreach(KeyValuePair<BaseInclude, IEnumerable<BaseInclude>> kvp in (IEnumerable<KeyValuePair<BaseInclude, IEnumerable<BaseInclude>>>)AllIncludes) {
				allDependencies.Add(kvp.Key, kvp.Value);
			}
			while(allDependencies.Count > 0) {
				var first = allDependencies.First();
				if(AllIncludes.Contains(first.Key)) {
					foreach(var i in first.Value) {
						if(AllIncludes.Contains(i)) {
							AllIncludes.EnsureIncludeOrder(i, first.Key);
						}
					}
				}
				allDependencies.Remove(first.Key);
			}
		}

		#endregion

		#region Init - SaveForReset

		/// <summary>
		/// Copies the top-level entries of the page's control state into the snapshot that Reset
		/// restores.
		/// </summary>
		void SaveForReset() {
			foreach(string key in _controlState.Keys) {
				_controlStateForReset[key] = _controlState[key];
			}
		}

		#endregion

		/// <summary>
		/// Temporary scenarios are serialized as S in the Ajax response. One with no parent joins
		/// the special container, and all of them are removed at the next reset.
		/// </summary>
		internal void AddScenario(PostScenario ps) {
			_temporaryScenarios.Add(ps);
			if(ps.Parent == null)
				_specialContainer.Controls.Add(ps);
		}

		public ScenarioCollection Scenarios {
			get { return _scenarios; }
		}

		public IncludeCollection Includes {
			get { return _includes; }
		}

		public ControlCollection<ControlReferenceGroup> Groups {
			get { return _controlReferenceGroups; }
		}

		public ControlCollection<GlobalControlReference> GlobalControls {
			get { return _globalControls; }
		}

		public List<IHashStringPartProvider> HashStringProviders {
			get { return _hashStringProviders; }
		}

		public List<PostScenario> AllScenarios {
			get { return _allScenarios; }
		}

		/// <summary>
		/// Builds a new list on every read, with each manager's global controls first and the
		/// page's own last.
		/// </summary>
		public IEnumerable<GlobalControlReference> AllGlobalControls {
			get {
				List<GlobalControlReference> c = new List<GlobalControlReference>();
				foreach(var m in Managers) {
					c.AddRange(m.GlobalControls);
				}
				c.AddRange(GlobalControls);
				return c;
			}
		}

		public IncludeCollection AllIncludes {
			get { return _allIncludes; }
		}

		/// <summary>
		/// Same pattern as AllGlobalControls: a new list on every read, with the managers' groups
		/// first and then the page's groups.
		/// </summary>
		public IEnumerable<ControlReferenceGroup> AllControlReferenceGroups {
			get {
				List<ControlReferenceGroup> c = new List<ControlReferenceGroup>();
				foreach(var m in Managers) {
					c.AddRange(m.Groups);
				}
				c.AddRange(Groups);
				return c;
			}
		}

		[Browsable(false)]
		public JSObfuscator JSObfuscator { get { return _jsObfuscator; } }

		[Browsable(false)]
		public CSSObfuscator CSSObfuscator { get { return _cssObfuscator; } }

		/// <summary>
		/// The combine, optimize and serve-as-resource properties all store a nullable page-level
		/// value. Their getters resolve it through configuration at each read.
		/// </summary>
		[Browsable(false)]
		public virtual bool CombineScripts {
			get { return GetConfigOptimizationProperty(_combineScripts, c => c.CombineScripts); }
			set { _combineScripts = value; }
		}

		[Browsable(false)]
		public virtual bool CombineStyles {
			get { return GetConfigOptimizationProperty(_combineStyles, c => c.CombineStyles); }
			set { _combineStyles = value; }
		}

		[Browsable(false)]
		public virtual bool OptimizeScripts {
			get {
				return GetConfigOptimizationProperty(_optimizeScripts, c => c.OptimizeScripts);
			}
			set {
				_optimizeScripts = value;
			}
		}

		[Browsable(false)]
		public virtual bool OptimizeStyles {
			get { return GetConfigOptimizationProperty(_optimizeStyles, c => c.OptimizeStyles); }
			set { _optimizeStyles = value; }
		}

		[Browsable(false)]
		public virtual bool OptimizeIDs {
			get { return GetConfigOptimizationProperty(_optimizeIDs, c => c.OptimizeIDs); }
			set { _optimizeIDs = value; }
		}

		[Browsable(false)]
		public virtual bool ServeScriptsAsResources {
			get { return GetConfigProperty(_serveScriptsAsResources, c => c.ServeScriptsAsResources); }
			set { _serveScriptsAsResources = value; }
		}

		[Browsable(false)]
		public virtual bool ServeStylesAsResources {
			get { return GetConfigProperty(_serveStylesAsResources, c => c.ServeStylesAsResources); }
			set { _serveStylesAsResources = value; }
		}

		public BrowserType BrowserType { get { return _browserType; } }
		void Init_BrowserType() { _browserType = Request.Browser.GetBrowserType(); }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool NamedAnchorsNeeded {
			// Compares the browser type for equality, unlike the bitwise test in
			// IncludeBrowserIsMatch.
			get { return BrowserType == BrowserType.IE6 || BrowserType == BrowserType.IE7; }
		}

		public Dictionary<string, object> PageItems { get { return _pageItems; } }

		/// <summary>
		/// Duplicates are ignored; registration order fixes each control's slot in the serialized
		/// control state.
		/// </summary>
		public void RegisterControlState(IHasControlState control) {
			if(!_controlsRequiringControlState.Contains(control))
				_controlsRequiringControlState.Add(control);
		}

		/// <summary>
		/// Only InitPage raises these handlers, so attaching one after the first request's
		/// initialization has no effect.
		/// </summary>
		public void AttachPreInit(EventHandler handler) {
			AdditionalPreInit += handler;
		}

		/// <summary>
		/// Runs in order: header includes, the external initialization script, then the startup
		/// literal built at init.
		/// </summary>
		void Init_Scripts() {
			Init_Scripts_Includes();
			Init_Scripts_Initialization();
			Init_Scripts_Post();
		}

		#region (includes)

		/// <summary>
		/// Uses the same cache scheme as Init_Styles, under a "Scripts" prefix.
		/// </summary>
		void Init_Scripts_Includes() {
			var key = "Scripts" + Request.Path + IncludesHashCode;
 			if(Context.IsDebuggingEnabled || Cache[key] == null)
				Cache[key] = Init_Scripts_Includes_Get();
			_scriptIncludesControl.Text = (string)Cache[key];
			Page.Header.Controls.AddAt(0, _scriptIncludesControl);
		}

		/// <summary>
		/// Appends matching script includes in the dependency order set by Init_Includes.
		/// </summary>
		string Init_Scripts_Includes_Get() {
			using(var builder = Init_Scripts_CreateBuilder()) {
				foreach(var si in AllIncludes) {
					if(!IncludeBrowserIsMatch(si))
						continue;
					if(!(si is IScriptInclude))
						continue;
					builder.Append(si.Combine, si.Optimize, () => si.Content, () => si.GetClientUrl());
				}

				return builder.Includes;
			}
		}

		#endregion

		#region (initialization)

		/// <summary>
		/// Scenario data, validator IDs, the JS cookie script and the Init call go into one string.
		/// That string is stored with CombinedContent and registered as an external script include.
		/// </summary>
		void Init_Scripts_Initialization() {
			var sb = new StringBuilder();
			Init_Scripts_Initialization_Scenarios(sb);
			Init_Scripts_Initialization_Validators(sb);
			Init_Scripts_Initialization_JSCookie(sb);
			Init_Scripts_Initialization_TurboInit(sb);
			ClientScript.RegisterClientScriptInclude(
				"TELLAVEL.Turbo.TPage.Init", Init_Scripts_MakeUrl(sb.ToString()));
		}

		/// <summary>
		/// Emits PostScenarios as an object keyed by each scenario's client ID; nothing is emitted
		/// when there are no scenarios.
		/// </summary>
		void Init_Scripts_Initialization_Scenarios(StringBuilder sb) {
			if(AllScenarios.Count > 0) {
				sb.Append(JSObfuscator.Obfuscate("if(typeof(TELLAVEL) != \"undefined\") TELLAVEL.Turbo.Common.PostScenarios = ", OptimizeScripts));
				var jw = new TELLAVEL.JSON.JsonWriter(sb);
				jw.StartObject();
				foreach(var s in AllScenarios) {
					jw.PropertyName(s.ClientID);
					s.Serialize(jw);
				}
				jw.EndObject();
				sb.AppendLine(";");
			}
		}

		/// <summary>
		/// Lists only the client IDs of validators marked IsServerValidated.
		/// </summary>
		void Init_Scripts_Initialization_Validators(StringBuilder sb) {
			if(Validators.Any(v => v.IsServerValidated)) {
				sb.Append(JSObfuscator.Obfuscate("if(typeof(TELLAVEL) != \"undefined\") TELLAVEL.Turbo.Common.Validators = ", OptimizeScripts));
				var jw = new TELLAVEL.JSON.JsonWriter(sb);
				jw.StartArray();
				foreach(var v in Validators) {
					if(!v.IsServerValidated)
						continue;
					jw.Value(v.ClientID);
				}
				jw.EndArray();
				sb.Append(";");
			}
		}

		/// <summary>
		/// Sets JS=2 on load and before unload. The server lowers the value by one on each request,
		/// so a browser that runs script keeps it at 2 or above.
		/// </summary>
		void Init_Scripts_Initialization_JSCookie(StringBuilder sb) {
			sb.Append(PrepareScript(@"
function JSCookie()
{
	document.cookie = ""JS=2; path=/"";
}
JSCookie();
window.onbeforeunload = JSCookie;
"));
		}

		/// <summary>
		/// Passes the form's UniqueID and the resolved application root to the client Init; debug
		/// mode is also switched on when debugging is enabled.
		/// </summary>
		void Init_Scripts_Initialization_TurboInit(StringBuilder sb) {
			sb.Append(PrepareScript(String.Format("if(typeof(TELLAVEL) != \"undefined\") TELLAVEL.Turbo.Common.Init(\"{0}\", \"{1}\");", Form.UniqueID, ResolveUrl("~/"))));
			if(Context.IsDebuggingEnabled) {
				sb.Append(PrepareScript(String.Format("if(typeof(TELLAVEL) != \"undefined\") TELLAVEL.Turbo._debugMode = true;")));
			}
		}

		#endregion

		#region (post)

		void Init_Scripts_Post() {
			using(var scb = Init_Scripts_CreateBuilder()) {
				Init_Scripts_Post_LinksInit(scb);
				Init_Scripts_Post_ClientIds(scb);
				_initScriptStartupControl.Text = scb.Includes;
			}
		}

		void Init_Scripts_Post_LinksInit(ScriptsBuilder scb) {
			scb.Append(true, true, () => NamedAnchorsNeeded ? JSLinksInit_NamedAnchors : JSLinksInit);
		}

		/// <summary>
		/// Each non-null client-ID script and manager-assigned ID script, every page event and
		/// every scenario adds one piece. Page events and scenarios pass GetScript as a delegate.
		/// </summary>
		void Init_Scripts_Post_ClientIds(ScriptsBuilder scb) {
			foreach(var cid in AllClientIds) {
				var script = cid.GetScript();
				if(script != null)
					scb.Append(true, true, () => script);
			}
			foreach(var m in Managers) {
				foreach(var cidKey in m.AssignedClientIds) {
					var script = TELLAVEL.Turbo.Controls.AssignedClientId.GetResolvedControlScript(
						m.ClientScriptVariablePrefix + cidKey, 	m.FindControlGlobal(cidKey));
					if(script != null)
						scb.Append(true, true, () => script);
				}
			}
			foreach(var pe in AllPageEvents.Values)
				scb.Append(true, true, pe.GetScript);
			foreach(var ps in AllScenarios)
				scb.Append(true, true, ps.GetScript);
		}

		/// <summary>
		/// Combined script content is served through the handler URL from Init_Scripts_MakeUrl.
		/// </summary>
		ScriptsBuilder Init_Scripts_CreateBuilder() {
			return new ScriptsBuilder(
				JSObfuscator,
				CombineScripts, OptimizeScripts, ServeScriptsAsResources,
				(ib, s) => Init_Scripts_MakeUrl(s)
			);
		}

		#endregion
		
		#region Nested Classes

		/// <summary>
		/// Holds reflection handles to non-public members of Page, Control and TemplateControl,
		/// resolved once per type. Fields with fallback names may still be null and are used with
		/// ?. or a null check. InitPage invokes the method handles, except WireupAutomaticEvents,
		/// with no check, so those must resolve.
		/// </summary>
		class Base {
			/// <summary>
			/// Matches the exact parameter types; a call with no types finds the parameterless
			/// overload.
			/// </summary>
			static MethodInfo GetMethod<T>(string name, params Type[] paramTypes) {
				return typeof(T).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, paramTypes, new ParameterModifier[] { });
			}

			static PropertyInfo GetProperty<T>(string name) {
				return typeof(T).GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance);
			}

			static FieldInfo GetField<T>(string name) {
				return typeof(T).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
			}

			/// <summary>
			/// Members that do exist under either name are used the same way by the calling code.
			/// </summary>
			internal static MethodInfo
				// Mono's System.Web names some of these otherwise; what it lacks is skipped.
				SetIntrinsics = GetMethod<Page>("SetIntrinsics", typeof(HttpContext)) ?? GetMethod<Page>("SetContext", typeof(HttpContext)),
				InitializeThemes = GetMethod<Page>("InitializeThemes") ?? GetMethod<Page>("InitializeTheme"),
				WireupAutomaticEvents = GetMethod<TemplateControl>("WireupAutomaticEvents"),
				ApplyMasterPage = GetMethod<Page>("ApplyMasterPage"),
				OnPreInit = GetMethod<Page>("OnPreInit", typeof(EventArgs)),
				InitRecursive = GetMethod<Control>("InitRecursive", typeof(Control));

			internal static FieldInfo
				_preInitWorkComplete = GetField<Page>("_preInitWorkComplete"),
				// Set when the form renders; under Mono the flag that keeps the form's script from rendering again.
				_fOnFormRenderCalled = GetField<Page>("_fOnFormRenderCalled") ?? GetField<Page>("formScriptDeclarationRendered"),
				_requestValueCollection = GetField<Page>("_requestValueCollection"),
				isPostBack = GetField<Page>("isPostBack"),
				_items = GetField<Page>("_items") ?? GetField<Page>("items");

			// The state of Mono's Response.End abort, which Microsoft's CancelModuleException stands for.
			internal static readonly object FlagEnd = typeof(HttpResponse).Assembly.GetType("System.Web.FlagEnd")?.GetField("Value", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);

			/// <summary>
			/// Page's raw client-state property; RenderControl_Page_ControlState writes the
			/// serialized control state into it.
			/// </summary>
			internal static PropertyInfo
				ClientState = GetProperty<Page>("ClientState") ?? GetProperty<Page>("RawViewState");
		}

		#endregion

		#region Process Request

		/// <summary>
		/// Intrinsics are set before init or reset. Form.Action is set to the raw URL so the form
		/// posts back with its query string. The post-back source is chosen before the load loop,
		/// the event runs after loading, and the state field is filled before rendering. The
		/// runtime rethrows a ThreadAbortException at the end of its catch block, so that handler
		/// only changes the response.
		/// </summary>
		public override void ProcessRequest(HttpContext context) {
			try {

				ProcessRequest_SetIntrinsics(context);

				if(!_initDone) {
					InitPage();
				}
				else {
					ProcessRequest_Reset();
				}

				ProcessRequest_DetermineJavaScript();

				Form.Action = Request.RawUrl;

				ProcessRequest_DeterminePostBack();

				ProcessRequest_Load();
				ProcessRequest_Event();
				ProcessRequest_PreRender();

				// We don't want HTML encoding in the script strings
				HttpEncoder.Current = new THttpEncoder();
				var writer = new THtmlTextWriter(Response.Output);
				RenderControl(writer);

				OnUnload(EventArgs.Empty);
			}
			catch(ThreadAbortException ex) {
				ProcessRequest_Handle(ex);
			}
			catch(Exception) {
				_error = true;
				throw;
			}
		}

		/// <summary>
		/// For example, a browser that runs script posts JS=2, so JavaScript is true and "1" is
		/// written back. A browser with no cookie gets null and "0", and its next request reads 0,
		/// so JavaScript is false and "-1" is written.
		/// </summary>
		void ProcessRequest_DetermineJavaScript() {
			var js = 1;
			_javaScript = null;
			if(Request.Cookies["JS"] != null) {
				js = Int32.Parse(Request.Cookies["JS"].Value);
				_javaScript = js > 0;
			}
			// Script includes stay visible unless the cookie shows that script is not running.
			_scriptIncludesControl.Visible = (_javaScript ?? true);
			Response.Cookies.Add(new HttpCookie("JS", (js - 1).ToString()) { Path = "/" });
		}

		/// <summary>
		/// Gives the page its context through reflection and points its private items field at the
		/// current context's Items.
		/// </summary>
		private void ProcessRequest_SetIntrinsics(HttpContext context) {
			Base.SetIntrinsics.Invoke(this, new object[] { context });
			Base._items.SetValue(this, HttpContext.Current.Items);
		}

		/// <summary>
		/// Restores page and control state to the init snapshot. It clears the form-render flag so
		/// the form writes its script again, and clears per-request results, caches and scripts. It
		/// also detaches the current scenario and every temporary scenario from their parents,
		/// starting with the last one added.
		/// </summary>
		void ProcessRequest_Reset() {
			Reset();
			foreach(var c in _controls.Values) {
				c.Reset();
			}
			Base._fOnFormRenderCalled?.SetValue(this, false);

			// Reset stuff for altered postbacks (e.g., another postback occurs):
			ResultMain = ResultCustom = ResultHashString = null;
			SerializeResult = null;
			_loadIteration = 0;
			_loadAgain = true;
			_isValid = null;
			_currentValidators = null;
			_eventTarget = null;
			_eventName = null;
			_startupScripts = new Dictionary<string, string>();
			_uniqueCookies.Clear();
			if(_currentScenario != null) {
				// Assigned dynamically, we need to make sure this control leaves no thrash behind
				_currentScenario.Parent.Controls.Remove(_currentScenario);
				_currentScenario = null;
			}
			while(_temporaryScenarios.Count > 0) {
				var ps = _temporaryScenarios[_temporaryScenarios.Count - 1];
				ps.Parent.Controls.Remove(ps);
				_temporaryScenarios.Remove(ps);
			}
		}

		void Reset() {
			_controlState.Clear();
			foreach(var kvp in _controlStateForReset) {
				_controlState[kvp.Key] = kvp.Value;
			}
		}

		/// <summary>
		/// When Response.Redirect ends an Ajax request, the redirect becomes status 200 with a body
		/// holding a marker string followed by the target location. Other aborts leave the response
		/// as it is.
		/// </summary>
		void ProcessRequest_Handle(ThreadAbortException ex) {
			// ex.ExceptionState != null => a Response.End happened
			if(ex.ExceptionState != null &&
				(ex.ExceptionState.GetType().Name.Contains("CancelModuleException") || ex.ExceptionState == Base.FlagEnd) &&
				!String.IsNullOrEmpty(Response.RedirectLocation) &&
				CurrentScenario != null && CurrentScenario.PostMode == PostMode.Ajax
			) {
				Response.StatusCode = 200;
				Response.ClearContent();
				Response.Write("#####302");
				Response.Write(Response.RedirectLocation);
			}
		}

		#endregion

	}
}
