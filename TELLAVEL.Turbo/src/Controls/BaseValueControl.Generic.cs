/*
 * Typed value layer for the value controls. BaseValueControl<T> exposes the value as T and as an
 * untyped GenericValue. It keeps a reset copy taken by SaveValueForReset and restored by
 * ResetValue, and turns a client ValueChanged event into OnValueChanged.
 * BaseComplexValueControl<T> renders as a div with client event attributes and a name attribute,
 * then writes an init script after the markup. Its load script hands the value to the client
 * object as JSON through set_SerializedValue.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
    [ValidationProperty("Value")]
    public abstract class BaseValueControl<T> : BaseValueControl
    {
        /// <summary>
        /// Snapshot taken by SaveValueForReset; cloned when the value implements ICloneable, so
        /// later edits to Value leave it unchanged.
        /// </summary>
        private T _valueForReset;

        protected BaseValueControl()
        { 
        }

        public override object GenericValue
        {
            get { return this.Value; }
            // The cast throws when the object is not a T, and null throws when T is a non-nullable
            // value type.
            set { this.Value = (T)value; }
        }

        [Category("Data")]
        public virtual T Value { get; set; }

        protected override void SaveValueForReset()
        {
            var cloneValue = this.Value as ICloneable;
            if (cloneValue != null)
            {
                _valueForReset = (T)cloneValue.Clone();
            }
            else
            {
                _valueForReset = this.Value;
            }
        }

        protected override void ResetValue()
        {
            // Cloning again on reset keeps the snapshot intact, so a second reset restores the
            // same state.
            var cloneValue = _valueForReset as ICloneable;
            if (cloneValue != null)
            {
                this.Value = (T)cloneValue.Clone();
            }
            else
            {
                this.Value = _valueForReset;
            }
        }

        public override void RaiseEvent(string name, string argument)
        {
            switch (name)
            {
                // Only ValueChanged is handled here; every name, this one included, still goes on
                // to the base class.
                case "ValueChanged":
                    OnValueChanged(EventArgs.Empty);
                    break;
            }

            base.RaiseEvent(name, argument);
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            ValueChanged.Raise(this, e);
        }
    }

    public abstract class BaseComplexValueControl<T> : BaseValueControl<T>, IComplexControl
    {
        public BaseComplexValueControl() 
        {
            Tag = HtmlTextWriterTag.Div;
        }

        #region Events

        [Category("Events")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ClientEvent InitControl { get { return GetEvent<ClientEvent>("Init"); } }

        #endregion //Events
      
        [Browsable(false)]
        public virtual string ClientClassName { get { return ComplexControlCommon.GetClientClassName(this); } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public override T Value
        {
            get { return base.Value; }
            set { base.Value = value; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
        }

        protected internal override void RegisterIncludes(IncludeCollection includes)
        {
            base.RegisterIncludes(includes);
            ComplexControlCommon.RegisterIncludes(this, includes);
            includes.Add(Script.BaseComplexValueControl);
        }

        protected override void AddValueAttributes(HtmlTextWriter writer)
        {
            /*Nothing here*/
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            AddEventAttributes(writer);
        }

        protected override bool IsNameAttributeRendered()
        {
            // Forces the name attribute for every complex control, whatever the base class
            // decides.
            return true;
        }

        protected virtual void AddEventAttributes(HtmlTextWriter writer)
        {
            ComplexControlCommon.AddEventAttributes(this, writer);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            // The init script is written after the control's own markup.
            RenderInitScript(writer);
        }

        public virtual void RenderInitScript(HtmlTextWriter writer)
        {
            ComplexControlCommon.RenderInitScript(this, writer);
        }

        public virtual void RenderInitScriptInternal(HtmlTextWriter writer, string varName)
        {
        }

        public virtual void RenderLoadScriptInternal(HtmlTextWriter writer, string varName)
        {
            // With varName c1 this writes c1.set_SerializedValue(, then the JSON from SaveValue,
            // then );.
            writer.WriteScript("{0}.set_SerializedValue(", varName);
            SaveValue(new JsonWriter(writer));
            writer.WriteScript(");");
        }
    }
}
