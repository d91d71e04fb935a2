/*
 * Turns a text input into one that offers suggestions. The extender renders a relatively
 * positioned span holding a hidden list, registers its client scripts, and answers the client's
 * GetSuggestions event on the server. Its settings are kept in ViewState under the names declared
 * in the client property table, which also pairs each name with a short client key. When the
 * client raises GetSuggestions, RaiseEvent builds a SuggestionsEventArgs from the argument, runs
 * the handlers attached through the GetSuggestions property, and leaves the filled arguments in
 * TPage.ResultMain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TELLAVEL.Web.Utils;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace TELLAVEL.Turbo.Controls
{
  // *********************************************************************
  //  Class: AutoCompleteExtender
  //  
  /// ********************************************************************/
  [ParseChildren(true)]
  [PersistChildren(false)]
  public class AutoCompleteExtender : BaseComplexControl
  {
    /// <summary>
    /// Extends the inherited client property table with this control's four settings. The getters
    /// pass these same names to GetProperty and the setters use them as ViewState keys, so renaming
    /// one side alone breaks the link between them.
    /// </summary>
    protected static Properties _clientProperties = TControl.Define(TControl._clientProperties,
      new List<BasePropertyDefinition>()
      {
        new ControlIdPropertyDefinition("TargetControlId","TC"),
        new PropertyDefinition<string>("ListCssClass", "LC"),
        new PropertyDefinition<int>("MinimumPrefixLength","MP",2),
        new PropertyDefinition<int>("CompletionTimeout", "CT", 300),
      });

    // *********************************************************************
    //  AutoCompleteExtender
    //  
    /// ********************************************************************/
    public AutoCompleteExtender()
    {
      // Renders the extender as a span, which holds the suggestion list added in OnInit.
      Tag = HtmlTextWriterTag.Span;

      // Defaults are written to ViewState in the constructor, so they are already in place before
      // any values from markup are applied over them.
      MinimumPrefixLength = 2;
      CompletionTimeout = 500;
      ListCssClass = "suggestion_list";
    }


    // *********************************************************************
    //  ClientProperties
    //
    /// ********************************************************************/
    public override Properties ClientProperties
    {
      get { return _clientProperties; }
    }


    // *********************************************************************
    //  TargetControlId
    //
    /// ********************************************************************/
    public string TargetControlId
    {
      get
      {
        return GetProperty<string>("TargetControlId");
      }
      set
      {
        ViewState["TargetControlId"] = value;
      }
    }


    // *********************************************************************
    //  TargetControl
    //
    /// ********************************************************************/
    public Control TargetControl
    {
      // Resolved on every read by searching for TargetControlId through FindControlGlobal; nothing
      // is cached, so OnInit performs the lookup twice.
      get { return this.FindControlGlobal(TargetControlId); }
    }


    // *********************************************************************
    //  ListCssClass
    //
    /// <summary>
    /// Gets or sets the CSS class for the suggestions list
    /// </summary>
    /// ********************************************************************/
    public string ListCssClass
    {
      get
      {
        return GetProperty<string>("ListCssClass");
      }
      set
      {
        ViewState["ListCssClass"] = value;
      }
    }


    // *********************************************************************
    //  MinimumPrefixLength
    //
    /// ********************************************************************/
    public int MinimumPrefixLength
    {
      get
      {
        return GetProperty<int>("MinimumPrefixLength");
      }
      set
      {
        ViewState["MinimumPrefixLength"] = value;
      }
    }



    // *********************************************************************
    //  CompletionTimeout
    //
    /// ********************************************************************/
    public int CompletionTimeout
    {
      get
      {
        return GetProperty<int>("CompletionTimeout");
      }
      set
      {
        ViewState["CompletionTimeout"] = value;
      }
    }


    // *********************************************************************
    //  GetSuggestions
    //
    /// <summary>
    /// Gets the option that defines the server event that is rendered
    /// when a new character is entered in the assigned textbox.
    /// <seealso cref="SuggestionsEventArgs"/>
    /// </summary>
    /// ********************************************************************/
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    public ServerEvent<SuggestionsEventArgs> GetSuggestions
    {
      get
      {
        // The name given here must match the case in RaiseEvent that raises this event.
        return GetServerEvent<SuggestionsEventArgs>("GetSuggestions");
      }
    }


    // *********************************************************************
    //  OnInit
    //
    /// ********************************************************************/
    protected override void OnInit(EventArgs e)
    {
      base.OnInit(e);

      // Add an empty UL element which will be used for suggestion rendering
      HtmlGenericControl ul = new HtmlGenericControl("ul");
      ul.Style[HtmlTextWriterStyle.Display] = "none";

      Controls.Add(ul);

      // Setting the HTML autocomplete attribute to off stops the browser's own list of remembered
      // entries from covering the suggestion list. Targets that are not a TControl keep their
      // attributes unchanged, and a target that cannot be found is skipped because null fails the
      // type test.
      if(TargetControl is TControl)
      {
        (TargetControl as TControl).Attributes["autocomplete"] = "off";
      }
    }


    // *********************************************************************
    //  RegisterIncludes
    //
    /// ********************************************************************/
    protected internal override void RegisterIncludes(IncludeCollection includes)
    {
      base.RegisterIncludes(includes);

      // Helper scripts are registered before the extender's own script resources.
      includes.Add(Script.Element_AddClass);
      includes.Add(Script.Element_RemoveClass);
      includes.Add(Script.KeyPressHandler);
      includes.Add(Script.Element_setWidth);
      includes.Add(Script.Events_GetKeyCode);
      includes.Add(Script.Function_Bind);
      includes.Add(Script.Events_Remove);

      // Embedded script resources, located by their full manifest name in the assembly that holds
      // AutoCompleteExtender.
      includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.AutoCompleteExtender.AutoCompleteExtender.js", typeof(AutoCompleteExtender)));
      includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.AutoCompleteExtender.SuggestionsEventArgs.js", typeof(AutoCompleteExtender)));
    }


    // *********************************************************************
    //  AddAttributesToRender
    //
    /// ********************************************************************/
    protected override void AddAttributesToRender(HtmlTextWriter writer)
    {
      // Relative positioning makes this span the containing block for any absolutely positioned
      // content inside it.
      writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "relative");
      base.AddAttributesToRender(writer);
    }



    // *********************************************************************
    //  IsNameAttributeRendered
    //
    /// ********************************************************************/
    protected override bool IsNameAttributeRendered()
    {
      return true;
    }



    // *********************************************************************
    //  RaiseEvent
    //
    /// ********************************************************************/
    public override void RaiseEvent(string name, string argument)
    {
      switch(name)
      {
        case "GetSuggestions":
          // The client's argument string is passed to the SuggestionsEventArgs constructor as it
          // is.
          var e = new SuggestionsEventArgs(argument);
          OnGetSuggestions(e);

          // After the handlers have run, the arguments they filled become the page's main result
          // for this request.
          TPage.ResultMain = e;
          break;

        default:
          // Any other event name is handled by the base control.
          base.RaiseEvent(name, argument);
          break;
      }

    }



    /// <summary>
    /// Overridable hook; an override that skips the base call stops the handlers attached to
    /// GetSuggestions from running.
    /// </summary>
    protected virtual void OnGetSuggestions(SuggestionsEventArgs e)
    {
      GetSuggestions.Raise(this, e); 
    }

  }
}
