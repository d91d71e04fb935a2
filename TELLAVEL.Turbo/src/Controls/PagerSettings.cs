/*
 * Holds a pager's settings: one element object per button kind, a shared button href, and scalars
 * for size, button count, position and display mode. It round-trips through JSON in a compact
 * form. SerializeContents writes only what differs from the defaults, under short property names,
 * and DeserializeContent reads them back by the same names. The constructor's defaults, the
 * DefaultValue attributes, IsDirty and SerializeContents must stay in step. The designer
 * attributes persist the element objects as inner content of the owning control's markup.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using TELLAVEL.JSON;
using TELLAVEL.Win.Utils.Design;

namespace TELLAVEL.Turbo.Controls {
[TypeConverter(typeof(ExpandableObjectConverter))]
public class PagerSettings : IJsonCompatible, IJsonSerializable, IJsonDeserializable {
   /// <summary>
   /// The element objects are created once and exposed through getter-only properties, so callers
   /// change them in place rather than replacing them.
   /// </summary>
   FirstPageElement _first = new FirstPageElement();
   PreviousGroupElement _previousGroup = new PreviousGroupElement();
   PreviousPageElement _previous = new PreviousPageElement();
   NormalPageElement _normal = new NormalPageElement();
   NextPageElement _next = new NextPageElement();
   NextGroupElement _nextGroup = new NextGroupElement();
   LastPageElement _last = new LastPageElement();
   DualHref _buttonHref = new DualHref();

   /// <summary>
   /// These values must match the DefaultValue attributes and the comparisons in IsDirty and
   /// SerializeContents; DisplayMode is not set here.
   /// </summary>
   public PagerSettings() {
      Position = PagerPosition.Top;
      ButtonCount = 10;
   }

   [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
   public DualHref ButtonHref { get { return _buttonHref; } }
   [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
   [Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
   public FirstPageElement First { get { return _first; } }
   [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
   [Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
   public PreviousGroupElement PreviousGroup { get { return _previousGroup; } }
   [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
   [Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
   public PreviousPageElement Previous { get { return _previous; } }
   [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
   [Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
   public NormalPageElement Normal { get { return _normal; } }
   [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
   [Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
   public NextPageElement Next { get { return _next; } }
   [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
   [Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
   public NextGroupElement NextGroup { get { return _nextGroup; } }
   [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), NotifyParentProperty(true)]
   [Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
   public LastPageElement Last { get { return _last; } }

   [NotifyParentProperty(true)]
   [DefaultValue(0)]
   public int Size { get; set; }

   [NotifyParentProperty(true), DefaultValue(10)]
   public int ButtonCount { get; set; }

   [NotifyParentProperty(true), DefaultValue(PagerPosition.Top)]
   public PagerPosition Position { get; set; }

   [NotifyParentProperty(true)]
   [DefaultValue(PagerDisplayMode.ShowAlways)]
   public PagerDisplayMode DisplayMode { get; set; }

   [Browsable(false)]
   public bool IsDirty {
      // True when any element or the href is dirty, or when any scalar differs from its default
      // (Size 0, ButtonCount 10, Top, ShowAlways).
      get { return First.IsDirty || Previous.IsDirty || PreviousGroup.IsDirty || NextGroup.IsDirty || Next.IsDirty || Last.IsDirty || Normal.IsDirty || Size != 0 || ButtonCount != 10 || Position != PagerPosition.Top || DisplayMode != PagerDisplayMode.ShowAlways || ButtonHref.IsDirty; }
   }

   #region IJsonCompatible Members

   public void Serialize(JsonWriter jw) { this.SerializeObject(jw); }
   /// <summary>
   /// Only dirty parts are written; for example, changing only ButtonCount to 5 writes a single
   /// property B with value 5.
   /// </summary>
   public void SerializeContents(JsonWriter jw) {
      if (First.IsDirty) {
         jw.PropertyName("F");
         First.Serialize(jw);
      }
      if (Previous.IsDirty) {
         jw.PropertyName("P");
         Previous.Serialize(jw);
      }
      if (PreviousGroup.IsDirty) {
         jw.PropertyName("PG");
         PreviousGroup.Serialize(jw);
      }
      if (NextGroup.IsDirty) {
         jw.PropertyName("NG");
         NextGroup.Serialize(jw);
      }
      if (Next.IsDirty) {
         jw.PropertyName("N");
         Next.Serialize(jw);
      }
      if (Last.IsDirty) {
         jw.PropertyName("L");
         Last.Serialize(jw);
      }
      if (Normal.IsDirty) {
         jw.PropertyName("R");
         Normal.Serialize(jw);
      }
      if (Size != 0) {
         // Integers are written as long, which matches the (int)(long) casts used when reading
         // them back.
         jw.PropertyName("S"); jw.Value((long)Size);
      }
      if (ButtonCount != 10) {
         jw.PropertyName("B"); jw.Value((long)ButtonCount);
      }
      if (Position != PagerPosition.Top) {
         // Enums are passed as object, and DeserializeContent expects them back as a long holding
         // the enum's integer value.
         jw.PropertyName("O"); jw.Value((object)Position);
      }
      if (DisplayMode != PagerDisplayMode.ShowAlways) {
         jw.PropertyName("M"); jw.Value((object)DisplayMode);
      }

      if (ButtonHref.IsDirty) {
         jw.PropertyName("H");
         ButtonHref.Serialize(jw);
      }
   }
   public void Deserialize(IJsonReader jr) { this.DeserializeObject(jr); }
   /// <summary>
   /// prShortName is one of the names SerializeContents writes. Unrecognized names fall through the
   /// switch and are ignored, and names absent from the JSON leave the current value as it was.
   /// </summary>
   public void DeserializeContent(IJsonReader jr, string prShortName) {
      switch (prShortName) {
         case "F": First.Deserialize(jr); break;
         case "P": Previous.Deserialize(jr); break;
         case "PG": PreviousGroup.Deserialize(jr); break;
         case "NG": NextGroup.Deserialize(jr); break;
         case "N": Next.Deserialize(jr); break;
         case "L": Last.Deserialize(jr); break;
         case "R": Normal.Deserialize(jr); break;
         // The double cast requires jr.Value to be a boxed long; a box of any other numeric type
         // throws InvalidCastException.
         case "S": Size = (int)(long)jr.Value; break;
         case "B": ButtonCount = (int)(long)jr.Value; break;
         case "O": Position = (PagerPosition)(int)(long)jr.Value; break;
         case "M": DisplayMode = (PagerDisplayMode)(int)(long)jr.Value; break;
         case "H": ButtonHref.Deserialize(jr); break;
      }
   }

   #endregion
}
}
