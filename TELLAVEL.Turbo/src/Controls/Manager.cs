using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
  // *********************************************************************
  //  Class: Manager
  //
  /// <summary>
  /// Provides the definition of a TurboManager an object that is the central
  /// part of Turbo.NET API. Use this class to customize Turbo API such as
  /// adding include (script files) to the page or creating new
  /// variable/function namespaces.
  /// </summary>
  /// ********************************************************************/
  [ParseChildren(true)]
  [PersistChildren(false)]
  public class Manager : BaseSpecialControlNoId
  {
    // *********************************************************************
    //  Fields
    // ********************************************************************/
    private List<BaseInclude> _includes = new List<BaseInclude>();
    /// <summary>
    /// These collections are created in the constructor with this manager as their owner.
    /// </summary>
    private ScenarioCollection _scenarios;
    /// <summary>
    /// The counter is static and shared across all requests and pages for the application's
    /// lifetime, so generated IDs keep increasing: M1, M2, and so on.
    /// </summary>
    private static int _idCounter = 0;

    private ControlCollection<GlobalControlReference> _globalControls;
    private ControlCollection<ControlReferenceGroup> _controlReferenceGroups;

    private List<string> _assignedClientIds = new List<string>();
    private ClientIdCollection _clientIds;
    private PageEventCollection _pageEvents;



    public Manager()
      : base()
    {
      _scenarios = new ScenarioCollection(this);
      _pageEvents = new PageEventCollection(this);
      _globalControls = new ControlCollection<GlobalControlReference>(this);
      _controlReferenceGroups = new ControlCollection<ControlReferenceGroup>(this);
      _clientIds = new ClientIdCollection(this);

      ClientScriptVariablePrefix = "";
      // Each manager gets a default ID from the shared counter. Markup can replace it later.
      ID = "M" + System.Threading.Interlocked.Increment(ref _idCounter);
    }



    // *********************************************************************
    //  ClientScriptVariablePrefix
    //
    /// <summary>
    /// Gets or sets the client script variable prefix
    /// </summary>
    /// ********************************************************************/
    [DefaultValue("")]
    public string ClientScriptVariablePrefix { get; set; }



    // *********************************************************************
    //  AssignedClientIds
    //
    /// <summary>
    /// Gets the list of the client ids that are going to be rendered
    /// </summary>
    /// ********************************************************************/
    [TypeConverter(typeof(MultiStringConverter))]
    [Editor(typeof(TELLAVEL.Turbo.Design.ControlIdCollectionEditor<TELLAVEL.Turbo.Design.ControlIdLister>),
      typeof(System.Drawing.Design.UITypeEditor))]
    public IList<string> AssignedClientIds
    {
      get
      {
        return _assignedClientIds;
      }
      set
      {
        // The list instance is kept, and only its contents are replaced.
        _assignedClientIds.Clear();
        _assignedClientIds.AddRange(value);
      }
    }



    // *********************************************************************
    //  Scenarios
    //
    /// <summary>
    /// Gets the collection of Scenario objects
    /// </summary>
    /// ********************************************************************/
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ScenarioCollection Scenarios { get { return _scenarios; } }


    // *********************************************************************
    //  PageEvents
    //
    /// <summary>
    /// Gets the page event collection
    /// </summary>
    /// ********************************************************************/
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public PageEventCollection PageEvents { get { return _pageEvents; } }


    // *********************************************************************
    //  Includes
    //
    /// <summary>
    /// Gets the collection of includes registered with this instance of the manager
    /// </summary>
    /// ********************************************************************/
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [Editor(typeof(TELLAVEL.Turbo.Design.IncludeCollectionEditor),
      typeof(System.Drawing.Design.UITypeEditor))]
    public List<BaseInclude> Includes { get { return _includes; } }


    // *********************************************************************
    //  GlobalControls
    //
    /// <summary>
    /// Gets the global control references
    /// </summary>
    /// ********************************************************************/
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ControlCollection<GlobalControlReference> GlobalControls { get { return _globalControls; } }


    // *********************************************************************
    //  Groups
    //
    /// <summary>
    /// Gets the control reference groups
    /// </summary>
    /// ********************************************************************/
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ControlCollection<ControlReferenceGroup> Groups { get { return _controlReferenceGroups; } }


    // *********************************************************************
    //  ClientIds
    //
    /// <summary>
    /// Gets the list of specific client ids that are necessary for each
    /// partial rendering
    /// </summary>
    /// ********************************************************************/
    [Editor(typeof(TELLAVEL.Turbo.Design.ClientIdCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ClientIdCollection ClientIds { get { return _clientIds; } }


    // *********************************************************************
    //  OnInit
    //
    /// <summary>
    /// Called on the first server round-trip.
    /// </summary>
    /// ********************************************************************/
    protected override void OnInit(EventArgs e)
    {
      base.OnInit(e);

      // In design mode there is no current page to register with.
      if(!this.get_IsDesignMode())
      {
        // The manager registers itself on the current page during OnInit.
        TPage.Current.Managers.Add(this);
      }
    }
  }
}
