/*
 * Collection editor for grid column lists whose choices of new items are limited to the seven
 * concrete column types returned below.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo.Design
{
  public class GridColumnsEditor : CollectionEditor
  {
    public GridColumnsEditor() : base(typeof(List<BaseGridColumn>)) {}
    protected override Type[] CreateNewItemTypes()
    {
      return new Type[] { typeof(ButtonColumn), typeof(CheckBoxColumn), typeof(HiddenColumn), typeof(ImageButtonColumn),
                            typeof(LinkButtonColumn), typeof(TemplateColumn), typeof(TextBoxColumn) };
    }
  }
}
