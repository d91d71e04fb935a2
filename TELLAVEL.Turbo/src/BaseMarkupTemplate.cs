/*
 * Abstract base for a named template whose markup and script text come from a subclass and can be
 * written to JSON. Reading Markup or Script first calls the subclass's PrepareMarkupAndScript,
 * then returns whatever SetMarkup or SetScript last stored.
 */
using System;
using System.ComponentModel;
using TELLAVEL.DotNetUtils;
using TELLAVEL.JSON;
namespace TELLAVEL.Turbo
{
	public abstract class BaseMarkupTemplate : IMarkupTemplate, TELLAVEL.DotNetUtils.INamedObject, TELLAVEL.JSON.IJsonSerializable
	{
		private string _markup;
		private string _script;
		private bool _done;
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Name { get; set; }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Markup
		{
			get
			{
				// Preparation runs again on every read, not just the first.
				this.PrepareMarkupAndScript();
				return this._markup;
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Script
		{
			get
			{
				this.PrepareMarkupAndScript();
				return this._script;
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsDirty
		{
			get
			{
				// Reports true regardless of state.
				return true;
			}
		}
		public BaseMarkupTemplate(string name)
		{
			this.Name = name;
		}
		public virtual void SerializeContents(JsonWriter jw)
		{
			// Keys N, M and S hold name, markup and script, in that order.
			jw.PropertyName("N");
			jw.Value(this.Name);
			jw.PropertyName("M");
			jw.Value(this.Markup);
			jw.PropertyName("S");
			jw.Value(this.Script);
		}
		public void Serialize(JsonWriter jw)
		{
			this.SerializeObject(jw);
		}
		protected void SetMarkup(string value)
		{
			this._markup = value;
		}
		protected void SetScript(string value)
		{
			this._script = value;
		}
		private void EnsureMarkupAndScript()
		{
			if (this._done)
			{
				return;
			}
			this.PrepareMarkupAndScript();
			this._done = true;
		}
		/// <summary>
		/// Implementations can store their results through SetMarkup and SetScript.
		/// </summary>
		protected abstract void PrepareMarkupAndScript();
	}
}
