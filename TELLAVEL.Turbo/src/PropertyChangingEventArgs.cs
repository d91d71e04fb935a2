/*
 * Event data whose NewValue is converted from a string argument to T with Convert.ChangeType,
 * which throws when the conversion fails.
 */
using System;
using TELLAVEL.JSON;
using TELLAVEL.Web.Utils;
using System.ComponentModel;

namespace TELLAVEL.Turbo
{
  public class PropertyChangingEventArgs<T> : EventArgs
  {
    public PropertyChangingEventArgs(string argument)
    {
      NewValue = (T) Convert.ChangeType(argument, typeof(T));
    }

    public T NewValue { get; private set; }
  }
}
