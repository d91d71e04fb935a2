/*
 * Describes one way the page can be posted: the target URL, HTTP verb, post mode, validation,
 * client event scripts, and which controls are sent and returned. The Ensure methods merge another
 * scenario's references, groups and update panels into this one, and the copy constructor builds a
 * detached clone. The GetAll methods gather references from this scenario's own collection, from
 * the page's applicable global controls and from its groups. They merge those references by
 * UniqueID, expand container controls into their children and drop entries with nothing left to
 * transfer. SerializeContents writes the result as a compact JSON object for the client script,
 * and OnInit registers the script includes it needs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Web.UI;
using TELLAVEL.DotNetUtils;
using TELLAVEL.JSON;
using TELLAVEL.Turbo.Design;
using TELLAVEL.Web.Utils;
using TELLAVEL.Win.Utils;
using TELLAVEL.Win.Utils.Design;

#pragma warning disable 1591
namespace TELLAVEL.Turbo.Controls {
	public class PostScenario : BaseControlReferenceGroup, IJsonSerializable, IAssignedClientId, IScriptedComponent {

		#region [  Properties  ]

		/// <summary>
		/// Backing list for ValidationGroups; the setter refills this same instance instead of
		/// replacing it.
		/// </summary>
		private List<string> _validationGroups = new List<string>();
		/// <summary>
		/// Created in the constructor with this control as owner. GroupIds exposes its IdList and
		/// Groups its ControlList, so both properties read and write through this one object.
		/// </summary>
		private MultiControlValue<ControlReferenceGroup> _mcvGroups;
		/// <summary>
		/// Holders for the client event scripts. They are exposed through read-only properties,
		/// copied by the copy constructor and written out by SerializeClientEvent.
		/// </summary>
		SimpleClientEvent _posting = new SimpleClientEvent();
		SimpleClientEvent _posted = new SimpleClientEvent();
		SimpleClientEvent _response = new SimpleClientEvent();
		SimpleClientEvent _responseProcessed = new SimpleClientEvent();
		SimpleClientEvent _error = new SimpleClientEvent();


		private string _uniqueId;
		/// <summary>
		/// The optimized id is passed by ref so GetOptimizedUniqueId can keep it in _uniqueId for
		/// later calls.
		/// </summary>
		public override string UniqueID {
			get {
				return TPage.GetOptimizedUniqueId(ref _uniqueId, base.UniqueID, true, 'P');
			}
		}


		private string _variable = "";
		[DefaultValue("")]
		public string Variable {
			// A null or empty value falls back to ID, so a scenario without an explicit Variable
			// is addressed on the client by its ID.
			get {
				return string.IsNullOrEmpty(_variable) ? ID : _variable;
			}
			set {
				_variable = value;
			}
		}


		[DefaultValue("")]
		[Category("Options")]
		public string PostUrl { get; set; }


		[Category("Options")]
		[DefaultValue(HttpVerb.Post)]
		public HttpVerb HttpVerb { get; set; }


		[Category("Options")]
		[DefaultValue(PostMode.Ajax)]
		public PostMode PostMode { get; set; }


		[Category("Options")]
		[DefaultValue(false)]
		public bool Clean { get; set; }


		[Category("Validation")]
		[TypeConverter(typeof(MultiStringConverter))]
		[Editor(typeof(StringCollectionEditor<ValidationGroupOptionsProvider>), typeof(UITypeEditor))]
		public IList<string> ValidationGroups {
			// The setter copies the given items into the existing list, which is how the copy
			// constructor transfers the source's groups.
			get {
				return _validationGroups;
			}
			set {
				_validationGroups.Clear();
				_validationGroups.AddRange(value);
			}
		}


		[Category("Validation")]
		[DefaultValue(true)]
		public bool CausesValidation { get; set; }


		[Category("Transfer")]
		[DefaultValue(false)]
		public bool SendHashString { get; set; }


		[Category("Transfer")]
		[DefaultValue(false)]
		public bool ReturnHashString { get; set; }


		/// <summary>
		/// Sent to the client only when the page also has view state enabled; see
		/// SerializeContents.
		/// </summary>
		[DefaultValue(true)]
		public bool SendControlState { get; set; }


		[DefaultValue(true)]
		public bool ReturnControlState { get; set; }


		[Category("Transfer")]
		[TypeConverter(typeof(MultiStringConverter))]
		[Editor(typeof(ControlIdCollectionEditor<ControlReferenceGroupIdLister>), typeof(UITypeEditor))]
		public IList<string> GroupIds {
			// Holds group ids; the copy constructor fills it with the UniqueIDs of the source's
			// groups.
			get {
				return _mcvGroups.IdList;
			}
			set {
				_mcvGroups.IdList.Clear();
				_mcvGroups.IdList.AddRange(value);
			}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IList<ControlReferenceGroup> Groups {
			get {
				return _mcvGroups.ControlList;
			}
			set {
				_mcvGroups.ControlList.Clear();
				_mcvGroups.ControlList.AddRange(value);
			}
		}


		[Category("Events")]
		[Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SimpleClientEvent Posting {
			get {
				return _posting;
			}
		}


		[Category("Events")]
		[Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SimpleClientEvent Posted {
			get {
				return _posted;
			}
		}


		[Category("Events")]
		[Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SimpleClientEvent Response {
			get {
				return _response;
			}
		}


		[Category("Events")]
		[Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SimpleClientEvent ResponseProcessed {
			get {
				return _responseProcessed;
			}
		}


		[Category("Events")]
		[Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SimpleClientEvent Error {
			get {
				return _error;
			}
		}


		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string[] ProgressControls { get; set; }

		#endregion

		/// <summary>
		/// Emits an assignment of ClientID to the client variable. With Variable "Save", a Manager
		/// parent with prefix "pfx." and ClientID "c1", this gives pfx.Save = "c1";.
		/// </summary>
		public string GetScript() {
			return String.Format("{0} = \"{1}\";", GetVariableName(), ClientID);
		}

		/// <summary>
		/// A CurrentPostScenario counts as the same when it wraps this instance through Original;
		/// any other scenario must be this exact instance.
		/// </summary>
		public virtual bool IsSame(PostScenario that) {
			if (that is CurrentPostScenario) {
				return ((CurrentPostScenario)that).Original == this;
			} else {
				return this == that;
			}
		}

		/// <summary>
		/// Debug summary with the counts of post references, post ids, return references, return
		/// ids and groups.
		/// </summary>
		public override string ToString() {
			return string.Format("{0};  P c:{1}, i:{2};  R c:{3}, i:{4};  G:{5}"
				, ClientID, PostControls.Count, ValuePostControlIds.Count, ReturnControls.Count, ValueReturnControlIds.Count, Groups.Count);
		}

		#region [  IsApplicable, Ensure, Get...Controls()  ]
		
		/// <summary>
		/// Uses IsSame as the match, so a global reference that lists this scenario also applies to
		/// a CurrentPostScenario wrapping it.
		/// </summary>
		public bool IsApplicable(GlobalControlReference gcr) {
			return gcr.ScenariosMode.IsIncluded(gcr.Scenarios, ps => IsSame(ps));
		}


		/// <summary>
		/// Merges another scenario's post and return references and groups into this one; nothing
		/// happens when this control is not on a TPage. A scenario that is not yet on a page is
		/// first added to the special container.
		/// </summary>
		public void Ensure(PostScenario scenario) {
			if (TPage != null) {
				if (scenario.Page == null) {
					TPage.SpecialContainer.Controls.Add(scenario);
				}
				Ensure_CRs(scenario.PostControls, PostControls);
				Ensure_CRs(scenario.ReturnControls, ReturnControls);
				Ensure_CRGs(scenario);
			}
		}


		public void Ensure(ControlReferenceGroup crg) {
			// The Contains check keeps a group from being listed twice.
			if (!Groups.Contains(crg)) {
				Groups.Add(crg);
			}
		}


		public void EnsurePostControl(ControlReference cr) {
			Ensure_CR(cr, PostControls);
		}


		public void EnsureReturnControl(ControlReference cr) {
			Ensure_CR(cr, ReturnControls);
		}


		public void Ensure(UpdatePanel up) {
			// Same duplicate check as for groups, by reference.
			if (!UpdatePanels.Contains(up)) {
				UpdatePanels.Add(up);
			}
		}

		/// <summary>
		/// Own panels come first, then those of each group. AddUpdatePanel keeps only outermost
		/// panels, so the result never holds a panel nested inside another listed panel.
		/// </summary>
		public List<UpdatePanel> GetAllUpdatePanels() {
			List<UpdatePanel> res = new List<UpdatePanel>();
			foreach (UpdatePanel up in UpdatePanels) {
				AddUpdatePanel(res, up);
			}
			foreach (ControlReferenceGroup crg in Groups) {
				foreach (UpdatePanel up in crg.UpdatePanels) {
					AddUpdatePanel(res, up);
				}
			}
			return res;
		}

		/// <summary>
		/// Post references of this scenario, of the applicable global controls and of all groups,
		/// merged into one entry per control.
		/// </summary>
		public List<BaseControlReference> GetAllPostControls() {
			return GetAllControlReferences(GetPostControls(), ControlTransferDirection.Post, getReferencesFromGroup: crg => crg.GetPostControls());
		}


		/// <summary>
		/// Returns the merged return references together with all update panels. A reference is
		/// dropped when the nearest UpdatePanel above its control is one of the listed panels.
		/// </summary>
		public Tuple<List<BaseControlReference>, List<UpdatePanel>> GetAllReturnControls() {
			List<BaseControlReference> listAllReturnControlReferences = GetAllControlReferences(GetReturnControls(), ControlTransferDirection.Return, getReferencesFromGroup: crg => crg.GetReturnControls());
			List<UpdatePanel> listAllUpdatePanels = GetAllUpdatePanels();
			for (int i = 0; i < listAllReturnControlReferences.Count; i++) {
				Control control = listAllReturnControlReferences[i].Control;
				// Walks up the parent chain until it reaches an UpdatePanel or runs out of
				// parents.
				while (control != null && !(control is UpdatePanel)) {
					control = control.Parent;
				}
				if (control is UpdatePanel && listAllUpdatePanels.Contains((UpdatePanel)control)) {
					// The post-decrement makes the loop recheck index i, which now holds the
					// element that followed the removed one.
					listAllReturnControlReferences.RemoveAt(i--);
				}
			}
			return new Tuple<List<BaseControlReference>, List<UpdatePanel>>(listAllReturnControlReferences, listAllUpdatePanels);
		}
		#endregion

		#region [  constructors  ]
		/// <summary>
		/// Sets the same defaults as the DefaultValue attributes. _mcvGroups must exist before
		/// GroupIds or Groups are touched.
		/// </summary>
		public PostScenario() {
			HttpVerb = HttpVerb.Post;
			PostMode = PostMode.Ajax;
			PostUrl = "";
			CausesValidation = true;
			_mcvGroups = new MultiControlValue<ControlReferenceGroup>(this);
			SendControlState = true;
			ReturnControlState = true;
		}


		/// <summary>
		/// Builds a clone placed in the current page's special container. Event scripts are
		/// prefixed through the source's PrepareClientScript, because the Manager check looks at
		/// the source's parent, not the clone's.
		/// </summary>
		protected PostScenario(PostScenario source)
			: this() {
			TPage.Current.SpecialContainer.Controls.Add(this);
			PostUrl = source.PostUrl;
			HttpVerb = source.HttpVerb;
			PostMode = source.PostMode;
			ValidationGroups = source.ValidationGroups;
			SendHashString = source.SendHashString;
			ReturnHashString = source.ReturnHashString;
			SendControlState = source.SendControlState;
			ReturnControlState = source.ReturnControlState;
			CausesValidation = source.CausesValidation;
			Clean = source.Clean;

			Posting.Client = source.PrepareClientScript(source.Posting.Client);
			Posted.Client = source.PrepareClientScript(source.Posted.Client);
			Response.Client = source.PrepareClientScript(source.Response.Client);
			ResponseProcessed.Client = source.PrepareClientScript(source.ResponseProcessed.Client);
			Error.Client = source.PrepareClientScript(source.Error.Client);

			Copy(source.PostControls, PostControls);
			Copy(source.ReturnControls, ReturnControls);
			// Groups are carried over by UniqueID rather than by instance.
			foreach (ControlReferenceGroup group in source.Groups) {
				GroupIds.Add(group.UniqueID);
			}
			foreach (UpdatePanel up in source.UpdatePanels) {
				UpdatePanels.Add(up);
			}

			// Ids are resolved from the source's position in the control tree and stored as
			// UniqueIDs, so they can still be found from the clone's different position.
			Copy(source, source.ValuePostControlIds, ValuePostControlIds);
			Copy(source, source.ValueReturnControlIds, ValueReturnControlIds);
		}


		private void Copy(Control startingPoint, IList<string> source, IList<string> dest) {
			foreach (string id in source) {
				dest.Add(startingPoint.FindControlGlobal(id).UniqueID);
			}
		}


		/// <summary>
		/// Adds a new ControlReference for each entry, pointing to the same control and carrying
		/// its Value, Properties, PropertiesMode and SendAs.
		/// </summary>
		protected void Copy(ControlCollection<ControlReference> source, ControlCollection<ControlReference> dest) {
			ControlReference cr;
			foreach (ControlReference bcr in source) {
				cr = new ControlReference(bcr.Control) {
					Value = bcr.Value, Properties = bcr.Properties, PropertiesMode = bcr.PropertiesMode, SendAs = bcr.SendAs
				};
				dest.Add(cr);
			}
		}
		#endregion

		protected override void OnInit(EventArgs e) {
			// Script includes are registered during init, once PostMode and the references set in
			// markup are known.
			base.OnInit(e);
			DoRegisterIncludes();
		}

		#region [  Ensure  ]

		private void Ensure_CRs(ControlCollection<ControlReference> toEnsure, ControlCollection<ControlReference> crs) {
			foreach (ControlReference bcr in toEnsure) {
				Ensure_CR(bcr, crs);
			}
		}


		/// <summary>
		/// Looks for an existing entry by control identity. If one is found the incoming reference
		/// is merged into it with Ensure; otherwise the incoming reference itself is added.
		/// </summary>
		private void Ensure_CR(ControlReference cr, ControlCollection<ControlReference> crs) {
			BaseControlReference bcrToEnsure = null;
			foreach (BaseControlReference bcr in crs) {
				if (bcr.Control == cr.Control) {
					bcrToEnsure = bcr;
					break;
				}
			}
			if (bcrToEnsure == null) {
				bcrToEnsure = cr;
				crs.Add(cr);
			} else {
				bcrToEnsure.Ensure(cr);
			}
		}


		/// <summary>
		/// Adds each of the other scenario's groups that this scenario does not already hold by
		/// reference.
		/// </summary>
		private void Ensure_CRGs(PostScenario scenario) {
			ControlReferenceGroup cgToEnsure;
			foreach (ControlReferenceGroup cg in scenario.Groups) {
				cgToEnsure = null;
				foreach (ControlReferenceGroup crgLoc in Groups) {
					if (crgLoc == cg) {
						cgToEnsure = crgLoc;
						break;
					}
				}
				if (cgToEnsure == null) {
					Groups.Add(cg);
					cgToEnsure = cg;
				}
			}
		}
		#endregion


		#region [  Get_AllControlReferences  ]
		/// <summary>
		/// Keyed by the control's UniqueID. Its first sighting stores a new ControlReference built
		/// from bcr, and later sightings merge into that entry. For example, a textbox posted by
		/// value here and by property Text in a group ends up as one entry with both. A reference
		/// without a control is skipped and null is returned.
		/// </summary>
		private BaseControlReference AddControlReference(Dictionary<string, BaseControlReference> all, List<BaseControlReference> listAll, BaseControlReference bcr) {
			if (bcr.Control == null) {
				return null;
			}
			BaseControlReference ctlRef;
			if (all.ContainsKey(bcr.Control.UniqueID)) {
				ctlRef = all[bcr.Control.UniqueID];
				ctlRef.Ensure(bcr);
				return ctlRef;
			} else {
				ControlReference newRef = new ControlReference(bcr);
				all[bcr.Control.UniqueID] = newRef;
				listAll.Add(newRef);
				return newRef;
			}
		}


		/// <summary>
		/// Removes the entry from both the dictionary and the list so the two stay in step.
		/// </summary>
		private void RemoveControlReference(Dictionary<string, BaseControlReference> all, List<BaseControlReference> listAll, BaseControlReference ctlRef) {
			all.Remove(ctlRef.Control.UniqueID);
			listAll.Remove(ctlRef);
		}


		/// <summary>
		/// Collects references in order: this scenario's own collection, then global controls, then
		/// groups. The list keeps first-seen order, and the dictionary finds duplicates.
		/// </summary>
		private List<BaseControlReference> GetAllControlReferences(IEnumerable<ControlReference> collection, ControlTransferDirection direction, Func<ControlReferenceGroup, IEnumerable<ControlReference>> getReferencesFromGroup) {
			Dictionary<string, BaseControlReference> dicUniqueIdToRef = new Dictionary<string, BaseControlReference>();
			List<BaseControlReference> listAllControlReferences = new List<BaseControlReference>();
			GetAllControlReferences_Add(dicUniqueIdToRef, listAllControlReferences, collection, direction, getReferencesFromGroup);
			GetAllControlReferences_Process(dicUniqueIdToRef, listAllControlReferences);
			return listAllControlReferences;
		}


		private void GetAllControlReferences_Add(Dictionary<string, BaseControlReference> all, List<BaseControlReference> listAll, IEnumerable<ControlReference> collection, ControlTransferDirection direction, Func<ControlReferenceGroup, IEnumerable<ControlReference>> getReferencesFromGroup) {
			GetAllControlReferences_Add_Collection(all, listAll, collection);
			GetAllControlReferences_Add_GlobalControls(all, listAll, direction);
			GetAllControlReferences_Add_Groups(all, listAll, getReferencesFromGroup);
		}


		private void GetAllControlReferences_Add_Collection(Dictionary<string, BaseControlReference> all, List<BaseControlReference> listAll, IEnumerable<ControlReference> collection) {
			foreach (ControlReference bcr in collection) {
				AddControlReference(all, listAll, bcr);
			}
		}


		private void GetAllControlReferences_Add_GlobalControls(Dictionary<string, BaseControlReference> all, List<BaseControlReference> listAll, ControlTransferDirection direction){
			foreach (GlobalControlReference gcr in TPage.Current.AllGlobalControls) {
				// A global reference is used only when it applies to this scenario and its
				// Direction flags include every bit of the requested direction.
				if (IsApplicable(gcr) && (gcr.Direction & direction) == direction) {
					AddControlReference(all, listAll, gcr);
				}
			}
		}


		private void GetAllControlReferences_Add_Groups(Dictionary<string, BaseControlReference> all, List<BaseControlReference> listAll, Func<ControlReferenceGroup, IEnumerable<ControlReference>> getReferencesFromGroup) {
			foreach (ControlReferenceGroup cg in Groups) {
				foreach (ControlReference bcr in getReferencesFromGroup(cg)) {
					AddControlReference(all, listAll, bcr);
				}
			}
		}


		/// <summary>
		/// The loop reads Count on every pass, so children appended during expansion are processed
		/// in the same pass. CleanUp lowers the index when the current entry is removed.
		/// </summary>
		private void GetAllControlReferences_Process(Dictionary<string, BaseControlReference> all, List<BaseControlReference> listAll) {
			for (int iCtlRef = 0; iCtlRef < listAll.Count; iCtlRef++) {
				BaseControlReference ctlRef = listAll[iCtlRef];
				GetAllControlReferences_Process_One_Expand(all, listAll, ctlRef);
				GetAllControlReferences_Process_One_CleanUp(all, listAll, ctlRef, ref iCtlRef);
			}
		}

		/// <summary>
		/// Only controls that implement IValueControlContainer are expanded. Properties the control
		/// cannot handle itself are pushed to its property children, and a requested value is
		/// pushed to its value children.
		/// </summary>
		private void GetAllControlReferences_Process_One_Expand(Dictionary<string, BaseControlReference> all, List<BaseControlReference> listAll, BaseControlReference ctlRef) {
			TControl tc = ctlRef.Control as TControl;
			IValueControlContainer parentRef = ctlRef.Control as IValueControlContainer;
			if (parentRef != null) {
				List<string> propertiesToTransfer = GetAllControlReferences_Process_One_Expand_GetProperties(ctlRef, tc);
				if (propertiesToTransfer.Count > 0) {
					GetAllControlReferences_Process_One_Expand_TransferProperties(all, listAll, ctlRef, parentRef, propertiesToTransfer);
				}
				if (ctlRef.Value) {
					GetAllControlReferences_Process_One_Expand_Value(all, listAll, ctlRef, parentRef);
				}
			}
		}


		/// <summary>
		/// For a control that is not a TControl, every property is transferred and the reference is
		/// left with an empty OnlyIncluded list. For a TControl, only properties missing from
		/// ClientProperties are transferred and removed. The loop runs over an array snapshot
		/// because RemoveValue edits the reference's properties.
		/// </summary>
		private List<string> GetAllControlReferences_Process_One_Expand_GetProperties(BaseControlReference ctlRef, TControl tc) {
			List<string> propertiesToTransfer = new List<string>();
			if (tc == null) {
				propertiesToTransfer.AddRange(ctlRef.AllPropertiesList);
				ctlRef.PropertiesMode = InclusionMode.OnlyIncluded;
				ctlRef.Properties.Clear();
			} else {
				string[] arrProperties = ctlRef.AllPropertiesList.ToArray();
				foreach (string propName in arrProperties) {
					if (!tc.ClientProperties.ContainsKey(propName)) {
						propertiesToTransfer.Add(propName);
						MultiPartValue.RemoveValue(ctlRef.PropertiesMode, ctlRef.Properties, propName);
					}
				}
			}
			return propertiesToTransfer;
		}


		/// <summary>
		/// Each property child gets its own entry, which may be merged with an existing one, and
		/// receives every transferred property name.
		/// </summary>
		private void GetAllControlReferences_Process_One_Expand_TransferProperties(Dictionary<string, BaseControlReference> all, List<BaseControlReference> listAll, BaseControlReference ctlRef, IValueControlContainer vcc, List<string> propertiesToTransfer) {
			BaseControlReference ctlRefChild;
			foreach (BaseControlReference bcrChild in vcc.PropertiesChildren) {
				ctlRefChild = AddControlReference(all, listAll, bcrChild);
				foreach (string propName in propertiesToTransfer) {
					MultiPartValue.AddValue(ctlRefChild.PropertiesMode, ctlRefChild.Properties, propName);
				}
			}
		}


		/// <summary>
		/// After the value children are added, Value is cleared on the container so its value is
		/// not sent twice. CleanUp then drops the container if nothing else remains on it.
		/// </summary>
		private void GetAllControlReferences_Process_One_Expand_Value(Dictionary<string, BaseControlReference> all, List<BaseControlReference> listAll, BaseControlReference ctlRef, IValueControlContainer vcc) {
			foreach (BaseControlReference bcrChild in vcc.ValueChildren) {
				AddControlReference(all, listAll, bcrChild);
			}
			ctlRef.Value = false;
		}

		/// <summary>
		/// A reference with nothing left to transfer is removed, and the index steps back so the
		/// loop's increment lands on the element that moved into its slot.
		/// </summary>
		private void GetAllControlReferences_Process_One_CleanUp(Dictionary<string, BaseControlReference> all, List<BaseControlReference> listAll, BaseControlReference ctlRef, ref int iCtlRef) {
			if (!ctlRef.Anything) {
				RemoveControlReference(all, listAll, ctlRef);
				iCtlRef--;
			}
		}
		#endregion



		/// <summary>
		/// Example: with res = [Inner], adding Outer (an ancestor of Inner) gives [Outer], and
		/// adding Inner afterwards returns early. Removals are collected first and applied after
		/// the loop, because res cannot change while it is being enumerated.
		/// </summary>
		private void AddUpdatePanel(List<UpdatePanel> res, UpdatePanel updatePanel) {
			List<UpdatePanel> lExisting = new List<UpdatePanel>();
			foreach (UpdatePanel up in res) {
				if (up == updatePanel || up.IsAscendantOf(updatePanel)) {
					return;
				}
				if (updatePanel.IsAscendantOf(up)) {
					lExisting.Add(up);
				}
			}
			foreach (UpdatePanel up in lExisting) {
				res.Remove(up);
			}
			res.Add(updatePanel);
		}


		/// <summary>
		/// When the parent is a Manager, its ClientScriptVariablePrefix is put in front of
		/// Variable.
		/// </summary>
		protected string GetVariableName() {
			Manager manager = Parent as Manager;
			return manager == null ? Variable : manager.ClientScriptVariablePrefix + Variable;
		}

		#region [  Serialization  ]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsDirty { get { return true; } }

		public void Serialize(JsonWriter jw) {
			this.SerializeObject(jw);
		}

		/// <summary>
		/// Writes short keys and leaves out values that equal their defaults: P only for a
		/// non-empty URL, V unless the verb is Post, M unless the mode is Ajax, C only when
		/// validation is off. The URL goes through ResolveUrl first.
		/// </summary>
		public void SerializeContents(JsonWriter jw) {
			jw.PropertyName("I"); jw.Value(ClientID);
			if (!string.IsNullOrEmpty(PostUrl)) {
				jw.PropertyName("P"); jw.Value(ResolveUrl(PostUrl));
			}
			if (HttpVerb != HttpVerb.Post) {
				jw.PropertyName("V"); jw.Value(HttpVerb);
			}
			if (PostMode != PostMode.Ajax) {
				jw.PropertyName("M"); jw.Value(PostMode);
			}
			if (SendHashString) {
				jw.PropertyName("H"); jw.Value(SendHashString);
			}
			bool sendControlState = SendControlState && TPage.EnableViewState;
			if (sendControlState) {
				jw.PropertyName("S"); jw.Value(sendControlState);
			}
			if (!CausesValidation) {
				jw.PropertyName("C"); jw.Value(CausesValidation);
			}
			if (Clean) {
				jw.PropertyName("L"); jw.Value(Clean);
			}
			SerializeClientEvent(jw, Posting, "Pi");
			SerializeClientEvent(jw, Posted, "Pe");
			SerializeClientEvent(jw, Response, "R");
			SerializeClientEvent(jw, ResponseProcessed, "D");
			SerializeClientEvent(jw, Error, "O");
			if (ValidationGroups.Count > 0) {
				jw.PropertyName("G");
				jw.StartArray();
				foreach (string gn in ValidationGroups) {
					jw.Value(gn);
				}
				jw.EndArray();
			}


			List<string> lProgressControls = new List<string>();
			// Lists the progress controls whose scenario selection includes this scenario.
			foreach (TurboProgress tp in TPage.Current.ProgressControls) {
				if (MultiPartValue.IsIncluded(tp.ScenariosMode, tp.Scenarios, this)) {
					lProgressControls.Add(tp.ClientID);
				}
			}
			if (lProgressControls.Count > 0) {
				jw.PropertyName("T");
				jw.StartArray();
				foreach (string controlId in lProgressControls) {
					jw.Value(controlId);
				}
				jw.EndArray();
			}

			// The return controls are resolved too, so that they render the ids the answer names them by.
			GetAllReturnControls();
			// The merged post references go out as the W array, one serialized object per control.
			List<BaseControlReference> listBcr = GetAllPostControls();
			if (listBcr.Count > 0) {
				jw.PropertyName("W");
				jw.StartArray();
				foreach (BaseControlReference bcr in listBcr) {
					bcr.Serialize(jw);
				}
				jw.EndArray();
			}
		}

		/// <summary>
		/// An empty event script is left out. Otherwise it gets the Manager prefix, passes through
		/// TPage.PrepareScript and is written under the given key.
		/// </summary>
		private void SerializeClientEvent(JsonWriter jw, SimpleClientEvent clientEvent, string propName) {
			if (!string.IsNullOrEmpty(clientEvent.Client)) {
				jw.PropertyName(propName); jw.Value(TPage.PrepareScript(PrepareClientScript(clientEvent.Client)));
			}
		}


		/// <summary>
		/// A script without "(" is treated as a name and gets the Manager prefix. For example, with
		/// prefix "pfx." the name onSave becomes pfx.onSave, while onSave() is returned as it is.
		/// </summary>
		protected string PrepareClientScript(string script) {
			if (!string.IsNullOrEmpty(script) && !script.Contains("(") && Parent is Manager) {
				script = ((Manager)Parent).ClientScriptVariablePrefix + script;
			}
			return script;
		}
		#endregion

		/// <summary>
		/// Nothing is registered when the control is off a TPage, or when this is the page's empty
		/// scenario and that scenario is unused. Otherwise the base script and either the Ajax or
		/// the page-post script are added. The post-control and response scripts are added only
		/// when this scenario, or for posts one of its groups, has such references.
		/// </summary>
		internal void DoRegisterIncludes() {
			if (TPage != null) {
				if (!string.Equals(ID, TPage.EmptyPostScenarioId) || TPage.EmptyScenarioUsed) {
					TPage.Includes.Add(Script.Turbo);
					if (PostMode == PostMode.Ajax) {
						TPage.Includes.Add(Script.TurboAjax);
					} else {
						TPage.Includes.Add(Script.TurboPage);
					}
					if (PostControls.Count > 0 || ValuePostControlIds.Count > 0 || Groups.Any(g => g.PostControls.Count > 0)) {
						TPage.Includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Turbo.PostControl.js", typeof(PostScenario)));
					}
					TPage.Includes.Add(Script.TEnums_HttpVerb);
					TPage.Includes.Add(Script.TEnums_PostMode);
					TPage.Includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Turbo.PostScenario.js", typeof(PostScenario)));
					if (ValueReturnControlIds.Count > 0 || ReturnControls.Count > 0) {
						TPage.Includes.Add(Script.ResponseControl);
					}
				}
			}
		}

	}
}
#pragma warning restore 1591
