/*
 * Carries a range of repeater entries, given by a first row and a row count, to and from JSON. It
 * is built either from a JSON reader, which reads F and N, or from an explicit row range. It
 * writes F, then the entries under E, and then the total under T only when a total is set. Both
 * public constructors chain to the private one, so the owning repeater is stored before anything
 * else and later assigned to any Entries that are set.
 */
using System;
using TELLAVEL.JSON;
using TELLAVEL.Turbo;

namespace TELLAVEL.Turbo.Controls
{
  public class RepeaterEntriesEventArgs : EventArgs, IJsonDeserializable, IJsonSerializable
  {
    private int _numRows;
    private IRepeaterEntries _entries;
    private Repeater _repeater;

    /// <summary>
    /// Constructs the event args after de-serializing them from Json reader.
    /// </summary>
    public RepeaterEntriesEventArgs(Repeater owner, TELLAVEL.JSON.JsonReader jr)
      : this(owner)
    {
      this.DeserializeObject(jr);
    }

    public RepeaterEntriesEventArgs(Repeater owner, int firstRow, int numRows) : this(owner) {
      FirstRow = firstRow;
      _numRows = numRows;
    }

    private RepeaterEntriesEventArgs(Repeater owner) { _repeater = owner; }

    /// <summary>
    /// 0-based row of the first data row represented by the event args.
    /// </summary>
    public int FirstRow { get; set; }

    public int NumRows { get { return _numRows; } }

    public IRepeaterEntries Entries {
      get { return _entries; }
      // Setting Entries also points them at the owning repeater, so setting null throws when
      // Repeater is assigned.
      set { _entries = value;  _entries.Repeater = _repeater; }
    }

    /// <summary>
    /// Total number of entries; serialized only when set.
    /// </summary>
    public int? TotalNumEntries { private get;  set; }

    #region IJsonDeserializable Members

    public void Deserialize(IJsonReader jr)
    {
      this.DeserializeObject(jr);
    }

    public void DeserializeContent(IJsonReader jr, string propShortName)
    {
      switch (propShortName) {
        // JSON numbers arrive as long and are narrowed to int. Unknown property names are ignored.
        case "F": FirstRow = (int)(long)jr.Value; break;
        case "N": _numRows = (int)(long)jr.Value; break;
      }
    }

    #endregion

    #region IJsonSerializable Members

    /// <summary>
    /// Always reports dirty, so this object is always serialized.
    /// </summary>
    public bool IsDirty { get { return true; }}

    public void Serialize(JsonWriter jw)
    {
      this.SerializeObject(jw);
    }

    public void SerializeContents(JsonWriter jw)
    {
      jw.PropertyName("F");  jw.Value((long)FirstRow);
      jw.PropertyName("E");  jw.Value(Entries);
      if (TotalNumEntries != null) {
        jw.PropertyName("T");  jw.Value((object)TotalNumEntries);
      }
    }

    #endregion
  }
}
