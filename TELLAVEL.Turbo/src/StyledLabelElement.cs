using System;
using System.Web.UI;
using TELLAVEL.JSON;
using System.ComponentModel;
using System.Drawing.Design;
using TELLAVEL.Turbo.Controls;
using System.ComponentModel.Design;
namespace TELLAVEL.Turbo
{
	/// <summary>
	/// Defines a <see cref="StyledElement">styled element</see> that represents a simple text or image or both. This is the basis for <see cref="HeaderElement"/>.
	/// </summary>
	public class StyledLabelElement : StyledElement
	{
		#region Construction and Properties

		/// <summary>
		/// Initializes a new instance of the <see cref="StyledLabelElement"/> class.
		/// </summary>
		public StyledLabelElement() {
			// Empty strings rather than null, matching the DefaultValue attributes, so designer
			// serialization and IsDirty treat a fresh element as unchanged.
			this.Text = "";
			this.Visible = true;

			this.TextImageRelation = TextImageRelation.ImageBeforeText;
			ImageAlt = "";
			ImageSrc = "";
		}
		/// <summary>
		/// Gets or sets the text representation of this <see cref="StyledLabelElement"/>.
		/// </summary>
		/// <value>The text.</value>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public virtual string Text {
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the path of an image to display in the place of this <see cref="StyledLabelElement"/>.
		/// </summary>
		/// <value>The path of the image file.</value>
		[Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
		[UrlProperty]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string ImageSrc {
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the alternate text displayed if the image is unavailable.
		/// </summary>
		/// <value>
		/// The alternate text to display if the image is unavailable.
		/// </value>
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string ImageAlt {
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the relation between text and image content displayed when using <see cref="StyledLabelElement.InstantiateIn"/> and <see cref="StyledLabelElement.Render"/>.
		/// </summary>
		/// <value>The relation.</value>
		[NotifyParentProperty(true)]
		[DefaultValue(TextImageRelation.ImageBeforeText)]
		public virtual TextImageRelation TextImageRelation {
			get;
			set;
		}
		#endregion
		#region Instantiation
		/// <summary>
		/// Creates instances of this object's text and image contents so that they can be represented in a server control. The content is still tied to this instance of the <see cref="StyledLabelElement"/>.
		/// </summary>
		/// <param name="container">The container to add controls to.</param>
		public virtual void InstantiateIn(Control container) {
			// Each part is created only when it has content, so an empty text or image adds no
			// control.
			Controls.Image imgctrl = null;
			LiteralControl litctrl = null;
			if(string.IsNullOrEmpty(ImageSrc) == false) {
				imgctrl = new Image() {
					Src = ImageSrc, Alt = ImageAlt
				};
			}
			if(string.IsNullOrEmpty(Text) == false) {
				litctrl = new LiteralControl() {
					Text = Text
				};
			}
			// An enum value not listed here adds nothing to the container.
			switch(TextImageRelation) {
			default:
				break;
			case Turbo.TextImageRelation.ImageAboveText:
				if(imgctrl != null)
					container.Controls.Add(imgctrl);
				// The line break is added only between two existing parts, never as a leading or
				// trailing break.
				if(imgctrl != null && litctrl != null)
					container.Controls.Add(new LiteralControl() {
						Text = "<br/>"
					});
				if(litctrl != null)
					container.Controls.Add(litctrl);

				break;
			case Turbo.TextImageRelation.ImageBeforeText:
				if(imgctrl != null)
					container.Controls.Add(imgctrl);
				if(litctrl != null)
					container.Controls.Add(litctrl);
				break;
			case Turbo.TextImageRelation.TextAboveImage:
				if(litctrl != null)
					container.Controls.Add(litctrl);
				if(imgctrl != null && litctrl != null)
					container.Controls.Add(new LiteralControl() {
						Text = "<br/>"
					});
				if(imgctrl != null)
					container.Controls.Add(imgctrl);
				break;
			case Turbo.TextImageRelation.TextBeforeImage:
				if(litctrl != null)
					container.Controls.Add(litctrl);
				if(imgctrl != null)
					container.Controls.Add(imgctrl);
				break;
			}
		}
		#endregion
		#region Change Tracking
		/// <summary>
		/// Gets a value indicating whether this instance contains text. 
		/// </summary>
		/// <value><c>true</c> if this instance is dirty: contains text; otherwise, <c>false</c>.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected virtual bool IsTextDirty {
			get {
				return string.IsNullOrEmpty(this.Text) == false;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the <see cref="TextImageRelation"/> property has changed.
		/// </summary>
		/// <value><c>true</c> if this instance is dirty: TextImageRelation has changed; otherwise, <c>false</c>.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected virtual bool IsTextImageRelationDirty {
			get {
				// ImageBeforeText is the constructor default, so only other values count as
				// changes and get serialized.
				return this.TextImageRelation != Turbo.TextImageRelation.ImageBeforeText;
			}
		}

		/// <inheritdoc/>
		[Browsable(false)]
		public override bool IsDirty {
			get {
				// The element is dirty as soon as any property differs from its constructor
				// default.
				return base.IsDirty || IsTextDirty || string.IsNullOrEmpty(ImageSrc) == false || string.IsNullOrEmpty(ImageAlt) == false || IsTextImageRelationDirty;
			}
		}
		#endregion
		#region IJsonSerializable Members
		/// <inheritdoc/>
		public override void SerializeContents(JsonWriter jw) {
			base.SerializeContents(jw);
			if(IsTextDirty) {
				jw.PropertyName("T");
				jw.Value(Text);
			}
			if(IsTextImageRelationDirty) {
				jw.PropertyName("R");
				// The enum is boxed and written as its number; deserialization reads it back as a
				// long.
				jw.Value((object) TextImageRelation);
			}
			if(string.IsNullOrEmpty(this.ImageSrc) == false) {
				jw.PropertyName("I");
				// The resolved URL is written rather than the raw path, so a deserialized ImageSrc
				// holds the resolved form.
				jw.Value(TPage.DoResolveUrl(this.ImageSrc));
			}
			if(string.IsNullOrEmpty(this.ImageAlt) == false) {
				jw.PropertyName("L");
				jw.Value(this.ImageAlt);
			}
		}
		/// <inheritdoc/>
		public override void DeserializeContent(IJsonReader jr, string propShortName) {
			base.DeserializeContent(jr, propShortName);
			switch(propShortName) {
				case "I": this.ImageSrc = (string) jr.Value; break;
				case "T": this.Text = (string) jr.Value; break;
				// Casts from long because numbers are read back as long; any other value type
				// would make this cast throw.
				case "R": this.TextImageRelation = (TextImageRelation) (long) jr.Value; break;
				case "L": this.ImageAlt = (string) jr.Value; break;
			}
		}
		#endregion
		#region Render
		/// <summary>
		/// Renders the content of this element.
		/// </summary>
		/// <param name="writer">The <see cref="HtmlTextWriter"/> to use for rendering.</param>
		public virtual void Render(HtmlTextWriter writer) {
			// Mirrors InstantiateIn but writes markup directly. Values not listed render nothing.
			switch(TextImageRelation) {
				default:
					break;
				case Turbo.TextImageRelation.ImageBeforeText:
					RenderImage(writer);
					RenderText(writer);
					break;
				case TextImageRelation.TextBeforeImage:
					RenderText(writer);
					RenderImage(writer);
					break;
				case TextImageRelation.ImageAboveText:
					RenderImage(writer);
					if (string.IsNullOrEmpty(ImageSrc) == false && IsTextDirty)
						writer.Write("<br/>");
					RenderText(writer);
					break;
				case TextImageRelation.TextAboveImage:
					RenderText(writer);
					if (string.IsNullOrEmpty(ImageSrc) == false && IsTextDirty)
						writer.Write("<br/>");
					RenderImage(writer);
					break;
			}
		}
		/// <summary>
		/// Renders the text content of this element.
		/// </summary>
		protected virtual void RenderText(HtmlTextWriter writer) {
			// Text is written as-is with no HTML encoding, so markup inside it is rendered as
			// markup.
			writer.Write(this.Text);
		}
		/// <summary>
		/// Renders the image content of this element.
		/// </summary>
		protected virtual void RenderImage(HtmlTextWriter writer) {
			if(string.IsNullOrEmpty(this.ImageSrc) == false) {
				// Attributes must be added before RenderBeginTag so they go on the img tag. Alt is
				// always emitted, even when empty.
				writer.AddAttribute(HtmlTextWriterAttribute.Src, TPage.DoResolveUrl(this.ImageSrc));
				writer.AddAttribute(HtmlTextWriterAttribute.Alt, this.ImageAlt);
				writer.RenderBeginTag(HtmlTextWriterTag.Img);
				writer.RenderEndTag();
			}
		}
		#endregion
	}
}
