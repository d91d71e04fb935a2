/*
 * Abstract base for a composite value control that wraps one child display control of type C and
 * renders as a span. Outside design mode, OnInit does the setup. It creates the child and gives it
 * an ID and this control's inline style when either is unset. It adds the child to Controls if it
 * has no parent and stores the child's ID in view state. Then it calls CreateAdditional and Bind.
 * Validation, focus and the child lists reach the child through TControl casts, and client script
 * gets its ID as the ChildId property. Subclasses supply Text and Value, and the flat serialized
 * value is disabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;

namespace TELLAVEL.Turbo.Controls
{
    [PersistChildren(false), ParseChildren(true)]
    public abstract class BaseEntityControl<T, C> : BaseComplexValueControl<T>, IValueControlContainer where C: BaseValueDisplayControl, new()
    {
        /// <summary>
        /// Set by CreateChild; null until OnInit runs outside design mode, or during RenderChildren
        /// in design mode.
        /// </summary>
        private C _child;
        /// <summary>
        /// Built on first read of ValueChildren and then kept, so a later change to Child is not
        /// reflected in it.
        /// </summary>
        private List<ControlReference> _valueChildren;
        private List<ControlReference> _propertiesChildren;

        public BaseEntityControl() 
        {
            // Runs after the BaseComplexValueControl constructor, which sets Div, so this control
            // renders as a span.
            Tag = System.Web.UI.HtmlTextWriterTag.Span;
        }

        public override Properties ClientProperties { get { return _clientProperties; } }

        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(TELLAVEL.Win.Utils.Design.PropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public virtual C Child { get { return _child; } }

        [Category("Appearance")]
        public abstract string Text { get; set; }

        public abstract override T Value { get; set; }

        public virtual string DefaultText { get; set; }

        /// <summary>
        /// The child cast to TControl; null when C is not a TControl or before the child exists.
        /// </summary>
        [Browsable(false)]
        public TControl Validatable { get { return this.Child as TControl; } }

        public override string ClientClassName { get { return "$BaseEntityControl"; } }

        [Browsable(false)]
        public List<ControlReference> ValueChildren
	    {
            get 
            {
                if (_valueChildren == null)
                    _valueChildren = CreateValueChildren();
                return _valueChildren; 
            }
	    }

        [Browsable(false)]
        public List<ControlReference> PropertiesChildren
	    {
            get 
            {
                if (_propertiesChildren == null)
                    _propertiesChildren = CreatePropertiesChildren();
                return _propertiesChildren; 
            }
	    }

        [Browsable(false)]
        public TControl Focusable
        {
            get { return Child as TControl; }
        }

        [Browsable(false)]
        public virtual List<TControl> RequiredValidationFields
        {
            // A new list is built on each read; its single entry is null when Child is not a
            // TControl.
            get { return new List<TControl>() { Child as TControl }; }
        }

        public virtual void Bind()
        {

        }


        protected bool CaptureValueChanged { get; set; }

        /// <summary>
        /// Sealed so no subclass can restore it; any read or write throws NotSupportedException.
        /// </summary>
        protected internal sealed override string SerializedValue
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        private List<ControlReference> CreatePropertiesChildren()
        {
            return new List<ControlReference>()
            {
                new ControlReference (Child as TControl)
            };
        }

        protected virtual List<ControlReference> CreateValueChildren()
        { 
            return new List<ControlReference>()
            {
                new ControlReference (Child as TControl)
            };
        }

        /// <summary>
        /// Adds ChildId, short name CI, to the client properties defined by
        /// BaseValueDisplayControl.
        /// </summary>
        protected static Properties _clientProperties =
                    TControl.Define(BaseValueDisplayControl._clientProperties,
                    new BasePropertyDefinition[] { new ControlIdPropertyDefinition("ChildId", "CI", null) });

        protected internal override void RegisterIncludes(IncludeCollection includes)
        {
            base.RegisterIncludes(includes);
            includes.Add(Script.String_IsNullOrEmpty);
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Entity.BaseEntityControl.js", typeof(BaseEntityControl<T, C>)));
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // In design mode nothing is created here; RenderChildren builds a temporary child
            // instead.
            if (!DesignMode)
            {
                CreateChild();
                if (Child != null)
                {
                    // Example: a control with ID Customer gets a child named Customer_Child,
                    // unless the child already has an ID.
                    if (String.IsNullOrEmpty(Child.ID))
                    {
                        Child.ID = ID + "_Child";
                    }

                    // The child keeps its own inline style if it has one; otherwise it takes this
                    // control's.
                    if (String.IsNullOrEmpty(Child.Attributes["style"]))
                    {
                        Child.Attributes["style"] = Attributes["style"];
                    }

                    // A child that already has a parent, such as one placed by a CreateChild
                    // override, is left where it is.
                    if (Child.Parent == null)
                    {
                        Controls.Add(Child);
                    }

                    ViewState["ChildId"] = Child.ID;
                }
                CreateAdditional();
                // Marks the child tree as built so CreateChildControls is not run later to rebuild
                // it, and Bind then sees the finished tree.
                ChildControlsCreated = true;
                Bind();
            }
        }

        protected virtual void CreateChild()
        {
            _child = new C { };
        }

        protected virtual void CreateAdditional()
        { 
        }

        /// <summary>
        /// Handler a subclass can attach to the child's change event to re-raise it as this
        /// control's ValueChanged.
        /// </summary>
        protected void Child_ValueChanged(object s, EventArgs e)
        {
            OnValueChanged(e);
        }

        protected override void  AddValueAttributes (System.Web.UI.HtmlTextWriter writer)
        {
 	        /*Nothing here*/
        }

        public override void RenderLoadScriptInternal(System.Web.UI.HtmlTextWriter writer, string varName)
        {
            /*Nothing here*/
        }

        protected override void RenderChildren(System.Web.UI.HtmlTextWriter writer)
        {
            // In the designer a fresh child is created, rendered and removed on every render, and
            // any error is swallowed so the wrapper still renders.
            if(DesignMode)
            {
                try
                {
                    CreateChild();
                    Controls.Add(Child);
                    base.RenderChildren(writer);
                    Controls.Remove(Child);
                }
                catch
                { 
                }
            }
            else
            {
                base.RenderChildren(writer);
            }
        }
    }
}
