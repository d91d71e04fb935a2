/*
 * Walks and searches ASP.NET control trees. The upward helpers follow Parent or NamingContainer
 * links. The ForEachRecursive overloads walk Controls depth-first, each child before its own
 * children, without visiting the starting control. Their predicate and RecursiveResult forms stop
 * as soon as a callback asks and report whether it did. The search, enable and collect helpers
 * build on these walks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Reflection;
using TELLAVEL.DotNetUtils;

namespace TELLAVEL.Web.Utils
{
 public static class _ControlExtensions
 {
  /// <summary>
  /// The non-public DesignMode property is looked up once and read through reflection for each
  /// control.
  /// </summary>
  private static readonly PropertyInfo _pDesignMode = typeof(Control).GetProperty("DesignMode", BindingFlags.NonPublic | BindingFlags.Instance);

  public static bool get_IsDesignMode(this Control cThis)
  {
   return (bool)_pDesignMode.GetValue(cThis, null);
  }

  /// <summary>
  /// This returns true when control is cThis itself or has it as an ancestor; it is the same test
  /// as Contains, with the arguments swapped.
  /// </summary>
  public static bool IsAscendantOf(this Control cThis, Control control)
  {
   for (; control != null; control = control.Parent)
    if (cThis == control)
     return true;
   return false;
  }

  /// <summary>
  /// The search starts at This, so This itself is returned when it is a T, and null when no
  /// ancestor is.
  /// </summary>
  public static T GetAscendant<T>(this Control This)
   where T : Control
  {
   Control c = This;
   for (; c != null && !(c is T);  c = c.Parent);
   return c as T;
  }


  public static void ForEachRecursive(this Control cThis, Action<Control> action)
  {
   foreach (Control child in cThis.Controls)
   {
    action(child);
    ForEachRecursive(child, action);
   }
  }
  
  public static void ForEachRecursive<T>(this Control cThis, Action<T> action)
   where T: Control
  {
   foreach (Control child in cThis.Controls)
   {
    if (child is T)
     action((T)child);
    ForEachRecursive(child, action);
   }
  }
  
  /// <summary>
  /// This returns true as soon as any callback returns true, and that skips the rest of the tree.
  /// </summary>
  public static bool ForEachRecursive(this Control cThis, Predicate<Control> action)
  {
   foreach (Control child in cThis.Controls)
   {
    if (action(child))
     return true;
    if (ForEachRecursive(child, action))
     return true;
   }
   return false;
  }
  
  public static bool ForEachRecursive<T>(this Control cThis, Predicate<T> action)
   where T: Control
  {
   foreach (Control child in cThis.Controls)
   {
    // Children that are not T are still searched for matching descendants.
    if ((child is T) && action((T)child))
     return true;
    if (ForEachRecursive(child, action))
     return true;
   }
   return false;
  }
  
  /// <summary>
  /// IgnoreSubTree skips the children of the matching control. Stop ends the walk. Any other result
  /// descends into the children.
  /// </summary>
  public static bool ForEachRecursive<T>(this Control cThis, Func<T, RecursiveResult> action)
   where T : Control
  {
   foreach (Control child in cThis.Controls)
   {
    if (child is T)
     switch (action((T)child))
     {
      case RecursiveResult.IgnoreSubTree:
       continue;
      case RecursiveResult.Stop:
       return true;
     }
    if (ForEachRecursive(child, action))
     return true;
   }
   return false;
  }

  /// <summary>
  /// Only the first T found in walk order gets the action, and the result tells whether one was
  /// found.
  /// </summary>
  public static bool ForFirstRecursive<T>(this Control cThis, Action<T> action)
   where T : Control
  {
   foreach (Control child in cThis.Controls)
   {
    if (child is T)
    {
     action((T)child);
     return true;
    }
    if (ForFirstRecursive(child, action))
     return true;
   }
   return false;
  }
  
  /// <summary>
  /// Searches in order the control's own naming scope, its parent's, and then the page's, and
  /// returns the first hit.
  /// </summary>
  public static Control FindControlGlobal(this Control cThis, string id)
  {
   if (string.IsNullOrEmpty(id))
    return null;
   Control c;
   c = cThis.FindControl(id);
   if (c != null)
    return c;
   if (cThis.Parent != null)
   {
    c = cThis.Parent.FindControl(id);
    if (c != null)
     return c;
   }
   if (cThis.Page != null && cThis != cThis.Page)
   {
    c = cThis.Page.FindControl(id);
    if (c != null)
     return c;
   }
   return null;
  }

  /// <summary>
  /// IDs are compared by exact, case-sensitive match. Naming containers are ignored, so the first
  /// match in walk order wins.
  /// </summary>
  public static Control FindControlRecursive(this Control cThis, string id)
  {
   if (string.IsNullOrEmpty(id))
    return null;
   Control res;
   foreach (Control child in cThis.Controls)
   {
    if (string.Equals(child.ID, id))
     return child;
    res = FindControlRecursive(child, id);
    if (res != null)
     return res;
   }
   return null;
  }

  /// <summary>
  /// Collects every match in walk order. A null id matches each control whose ID is null.
  /// </summary>
  public static IEnumerable<Control> FindControlsRecursive(this Control This, string id)
  {
   List<Control> res = new List<Control>();
   This.ForEachRecursive(delegate(Control c)
   {
    if (string.Equals(c.ID, id))
     res.Add(c);
   });
   return res;
  }

  /// <summary>
  /// False if this control or any ancestor has Visible set to false.
  /// </summary>
  public static bool get_IsVisible(this Control This)
  {
   for (; This!=null; This=This.Parent)
    if (!This.Visible)
     return false;
   return true;
  }

  /// <summary>
  /// True only when the Parent chain actually reaches the Page. A control whose Page is set but
  /// whose chain stops short returns false.
  /// </summary>
  public static bool get_IsInTree(this Control This)
  {
   Page p = This.Page;
   if (p == null)
    return false;
   Control c;
   for (c=This; c != null && c != p; c=c.Parent) ;
   return c == p;
  }

  public static void SetEnabledRecursive(this Control cThis, bool enabled)
  {
   // Only WebControl descendants change; cThis itself is left as it is.
   cThis.ForEachRecursive<WebControl>(delegate(WebControl c)
   {
    c.Enabled = enabled;
   });
  }

  public static bool Contains(this Control cThis, Control child)
  {
   for (; child != null; child = child.Parent)
    if (child == cThis)
     return true;
   return false;
  }

  /// <summary>
  /// Prepends each naming container's ID and "$" until the container matches startingPoint's. For
  /// example, "btn" inside container "grid", where grid shares startingPoint's container, gives
  /// "grid$btn". The result is null if the climb hits the page, a self-container or null first.
  /// </summary>
  public static string GetRelativeId(this Control This, Control startingPoint)
  {
   Control c=This;
   StringBuilder s = new StringBuilder( This.ID);
   for (; c.NamingContainer!=startingPoint.NamingContainer; c=c.NamingContainer)
   {
    if (c.NamingContainer==c.Page || c.NamingContainer==c
     || c.NamingContainer==null)
     return null;
    s.Insert(0, "$");
    s.Insert(0, c.NamingContainer.ID);
   }
   return s.ToString();
  }
  
  public static void Replace(this Control This, Control old, Control @new)
  {
   // The new control takes the old one's index. old must be a direct child; otherwise IndexOf
   // gives -1 and RemoveAt throws.
   int index=This.Controls.IndexOf(old);
   This.Controls.RemoveAt(index);
   This.Controls.AddAt(index, @new);
  }
 }
}
