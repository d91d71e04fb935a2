/*
 * Extends the repeater with an ordered list of groupings, each with a header and a footer
 * template. While the base repeater runs its initialization steps, this class initializes each
 * grouping with its position, finds value controls in the grouping headers and footers, and
 * populates them with the repeater's fields. Groupings are declared as a client property and are
 * also written as JSON into the init script through set_GroupingsSerialized. Rendered items go
 * through a GroupedRepeaterRenderedItemsContainer.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using TELLAVEL.Turbo;
using TELLAVEL.JSON;
using TELLAVEL.Web.Utils;
using System.Collections.Generic;
using System.Linq;

namespace TELLAVEL.Turbo.Controls
{
  [PersistChildren(false), ParseChildren(true)]
  public class GroupedRepeater : Repeater
  {
    public override Properties ClientProperties { get { return _clientProperties; }}

    [PersistenceMode(PersistenceMode.InnerProperty)]
    public RepeaterGroupingCollection Groupings {
      get { return this.GetProperty<RepeaterGroupingCollection>("Groupings"); }
    }

    [Obsolete("This property is not implemented yet.", true)]
    [DefaultValue(GroupedPagingMode.PageEntriesThenGroup)]
    public GroupedPagingMode GroupedPaging { get { return this.GetProperty<GroupedPagingMode>("GroupedPaging"); }
                                             set { ViewState["GroupedPaging"] = value; }}

    /// <summary>
    /// Lazily yields the groupings whose Enabled flag is set, in collection order. Each new
    /// enumeration reads Groupings again.
    /// </summary>
    public IEnumerable<RepeaterGrouping> GetEnabledGroupings()
    {
      foreach (RepeaterGrouping g in Groupings)
        if (g.Enabled) yield return g;
    }

    /// <summary>
    /// Registers the base scripts first, then the shared helpers, then the grouping resources in a
    /// fixed order: the container interface, its base class, grouping, group, and last the repeater
    /// script.
    /// </summary>
    protected internal override void RegisterIncludes(IncludeCollection includes)
    {
      base.RegisterIncludes(includes);

      includes.Add(Script.TEnums_GroupedPagingMode);
      includes.Add(Script.Element_PerformRecursive);
      includes.Add(Script.Array_AddRange);
      includes.Add(Script.Function_MakeInterface);

      includes.Add(new ScriptResourceInclude
                   ("TELLAVEL.Turbo.Res.JS.GroupedRepeater.IGroupedRepeaterGroupContainer.js", typeof(GroupedRepeater)));
      includes.Add(new ScriptResourceInclude
                   ("TELLAVEL.Turbo.Res.JS.GroupedRepeater.BaseGroupedRepeaterGroupContainer.js", typeof(GroupedRepeater)));
      includes.Add(new ScriptResourceInclude
                   ("TELLAVEL.Turbo.Res.JS.GroupedRepeater.Grouping.js", typeof(GroupedRepeater)));
      includes.Add(new ScriptResourceInclude
                   ("TELLAVEL.Turbo.Res.JS.GroupedRepeater.Group.js", typeof(GroupedRepeater)));
      includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.GroupedRepeater.GroupedRepeater.js", typeof(GroupedRepeater)));
    }

    protected override void OnInit(EventArgs e)
    {
      base.OnInit(e);
    }

    protected override void Init_Templates()
    {
      base.Init_Templates();
      // i is the grouping's zero-based position in Groupings and is passed to Init together with
      // this repeater. For example, the second grouping gets 1.
      int i = 0;
      foreach (RepeaterGrouping g in Groupings) {
        g.Init(this, i);
        i++;
      }
    }

    protected override void Init_FindValueControls()
    {
      // Header and footer templates are searched for value controls only after the base repeater
      // has searched its own templates.
      base.Init_FindValueControls();
      foreach (RepeaterGrouping g in Groupings)
      {
        g.Header.FindValueControls();
        g.Footer.FindValueControls();
      }
    }

    protected override void Init_DataFields()
    {
      base.Init_DataFields();
      foreach (RepeaterGrouping g in Groupings) {
        // Each field path is split on dots and its first segment is dropped. For example,
        // Item.Customer.Name is matched as Customer, Name. Empty segments from doubled dots are
        // removed before the skip.
        g.Header.Populate(Fields, path => path.Split(new [] {"."}, StringSplitOptions.RemoveEmptyEntries).Skip(1).ToArray());
        g.Footer.Populate(Fields, path => path.Split(new [] {"."}, StringSplitOptions.RemoveEmptyEntries).Skip(1).ToArray());
      }
    }
    
    protected override RepeaterRenderedItemsContainer CreateRenderedItemsContainer()
    {
      return new GroupedRepeaterRenderedItemsContainer(this);
    }

    public override void RenderInitScriptInternal(HtmlTextWriter writer, string varName)
    {
      // The base init script is written first. The groupings call then follows on a new line, and
      // the JsonWriter writes the grouping JSON directly into the same writer between the two
      // script fragments.
      base.RenderInitScriptInternal(writer, varName);
      writer.Write(TPage.PrepareScript($"\r\n{varName}.set_GroupingsSerialized("));
      JsonWriter jw = new JsonWriter(writer);
      Groupings.Serialize(jw);
      writer.Write(TPage.PrepareScript(");"));
    }

    /// <summary>
    /// Adds two definitions to the base repeater's client properties: Groupings, with short name G
    /// and flagged as HTML, and GroupedPaging, with short name GP and default PageEntriesThenGroup.
    /// </summary>
    protected static Properties _clientProperties = TControl.Define(Repeater._clientProperties,
        new BasePropertyDefinition[] {
          new ListJsonPropertyDefinition<RepeaterGroupingCollection>("Groupings", "G" ) { IsHTML = true },
          new EnumPropertyDefinition<GroupedPagingMode>("GroupedPaging", "GP", GroupedPagingMode.PageEntriesThenGroup)
        }
      );
  }
}
