/*
 * Base for validators that render as a red span next to the field they check. At init the
 * validated id is resolved: a container id is retargeted to a field inside it, and an id naming
 * neither a value control nor a container hides the validator. Only validators left with a value
 * control are added to the page's validator list. `Validate` runs the subclass's `DoValidate`,
 * which stores `IsValid` in view state. Rendering then shows or hides the inline message according
 * to `Display`.
 */
namespace TELLAVEL.Turbo.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Web.UI;
    using TELLAVEL.Turbo.Design;
    using TELLAVEL.Web.Utils;

	public abstract class BaseValidator : BaseComplexControl
	{
        /// <summary>
        /// Span and red text are set here, so they apply unless the page markup overrides them.
        /// </summary>
        public BaseValidator()
        {
            Tag = HtmlTextWriterTag.Span;
            Style[HtmlTextWriterStyle.Color] = "red";
        }

        public override Properties ClientProperties
        {
            get
            {
                // The static table below lists this class's client properties with their short
                // names and defaults.
                return _clientProperties;
            }
        }

        [DefaultValue("")]
        [Editor(typeof(ValidationGroupEditor), typeof(UITypeEditor))]
        public string Group
        {
            get { return GetProperty<string>("Group"); }
            set { ViewState["Group"] = value; }
        }

        public string InlineMessage
        {
            get { return GetProperty<string>("InlineMessage"); }
            set { ViewState["InlineMessage"] = value; }
        }

        public string SummaryMessage
        {
            get { return GetProperty<string>("SummaryMessage"); }
            set { ViewState["SummaryMessage"] = value; }
        }

        [DefaultValue(ValidatorDisplay.Static)]
        public ValidatorDisplay Display
        {
            get
            {
                // Checking view state first returns `Static` when the property was never set.
                if (ViewState["Display"] != null)
                {
                    return GetProperty<ValidatorDisplay>("Display");
                }
                return ValidatorDisplay.Static;
            }
            set { ViewState["Display"] = value; }
        }

        [IDReferenceProperty]
        [TypeConverter(typeof(ControlIdConverter<ValueControlIdLister>))]
        [DefaultValue("")]
        [MergableProperty(false)]
        public string ValidatedControlId
        {
            get { return GetProperty<string>("ValidatedControlId"); }
            set
            {
                ViewState["ValidatedControlId"] = value;
                // Marks the id dirty so it is saved in view state. `ResolveValidatedControl` may
                // change it at init.
                ViewState.SetItemDirty("ValidatedControlId", true);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public BaseValueControl ValidatedControl
        {
            // Each read searches for the control again by the current id, so retargeting the id at
            // init changes what every later read returns.
            get { return this.FindControlGlobal(ValidatedControlId) as BaseValueControl; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IValueControlContainer ValidatedValueControlContainer
        {
            get { return this.FindControlGlobal(ValidatedControlId) as IValueControlContainer; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public object ValidatedValue
        {
            get
            {
                return ValidatedControl != null ? ValidatedControl.GenericValue : null;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsValid
        {
            get { return GetProperty<bool>("IsValid"); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsServerValidated
        {
            // A templated validator is treated as not server-validated.
            get { return IsTemplated == false; }
        }

        [DefaultValue(false)]
        public virtual bool ValidateEmpty
        {
            get { return GetProperty<bool>("ValidateEmpty"); }
            set { ViewState["ValidateEmpty"] = value; }
        }

        protected abstract void DoValidate();

        /// <summary>
        /// Relies on `ValidatedControl` being non-null, which holds for validators `OnInit` added
        /// to the page list. When the value is null or its text is "" and `ValidateEmpty` is false,
        /// `DoValidate` is skipped and `IsValid` keeps its stored or default value.
        /// </summary>
        public void Validate()
        {
            if (ValidateEmpty ||
               (ValidatedControl.GenericValue != null && ValidatedControl.GenericValue.ToString() != ""))
            {
                DoValidate();
            }
        }

        protected void SetValidStatus(bool isValid)
        {
            // `IsValid` reads this view-state entry back, so the result is saved with the page.
            ViewState["IsValid"] = isValid;
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            if (!IsDesignMode)
            {
                // Must run before the null check below: it may retarget the id to a field inside a
                // container, or hide this validator.
                ResolveValidatedControl();

                if (ValidatedControl != null)
                {
                    // A validator whose id resolved to nothing is left out of this list, so it
                    // never validates.
                    TPage.Validators.Add(this);
                }
            }
        }

        protected internal override void RegisterIncludes(IncludeCollection includes)
        {
            base.RegisterIncludes(includes);
            includes.Add(Script.TEnums_DataType);
            includes.Add(Script.ResponseValidator);
            includes.Add(Script.Turbo);

            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Validators.TurboValidate.js", typeof(BaseValidator)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Validators.BaseValidator.js", typeof(BaseValidator)));
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // For example, if the field is invalid, `Dynamic` and `Static` both clear their style
            // and the message shows. If it is valid, `Dynamic` removes the span from layout while
            // `Static` keeps its space but hides it. `None` always hides it. These styles must be
            // set before the base call, which writes them out.
            switch(Display)
            {
                case ValidatorDisplay.Dynamic:
                    Style[HtmlTextWriterStyle.Display] = (IsValid == false ? "" : "none");
                    break;

                case ValidatorDisplay.Static:
                    Style[HtmlTextWriterStyle.Visibility] = (IsValid == false ? "" : "hidden");
                    break;

                case ValidatorDisplay.None:
                    Style[HtmlTextWriterStyle.Display] = "none";
                    break;
            }

            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            // Written without encoding, in line with `IsHTML` on its property definition.
            writer.Write(InlineMessage);

            if (IsDesignMode && String.IsNullOrEmpty(InlineMessage))
            {
                // In the designer an empty message is replaced by the class name, so the validator
                // stays visible.
                writer.Write(GetType().Name);
            }
        }

        /// <summary>
        /// Turns an id that points at a value container into the id of the field the container
        /// marks as validatable, then resolves again. If the id names neither kind of control, this
        /// validator hides itself, out of validation and rendering (its parent's controls, being
        /// initialised, can't lose it now).
        /// </summary>
        protected virtual void ResolveValidatedControl()
        {
            if (ValidatedControl == null)
            {
                if (ValidatedValueControlContainer != null)
                {
                    // If the container names no validatable field, nothing changes.
                    // `ValidatedControl` stays null, so `OnInit` doesn't register the validator,
                    // yet it stays visible.
                    if (ValidatedValueControlContainer.Validatable != null)
                    {
                        ValidatedControlId = ValidatedValueControlContainer.Validatable.UniqueID;
                        // The recursion ends because the new id names a BaseValueControl, or names
                        // no container, which ends in hiding it.
                        ResolveValidatedControl();
                    }
                }
                else
                {
                    Visible = false;
                }
            }
        }


        /// <summary>
        /// Each entry gives the property's full name, a short client name, and its default. A
        /// getter whose view state is empty falls back to these defaults.
        /// </summary>
        protected static new Properties _clientProperties = TControl.Define(TControl._clientProperties, new IEnumerable<BasePropertyDefinition>[]
       {
            new BasePropertyDefinition[]
            {
				new PropertyDefinition<string>       ("Group",             "G",      null),
				new PropertyDefinition<string>       ("InlineMessage",     "IM",      "*")    {IsHTML = true},
			    new PropertyDefinition<string>       ("SummaryMessage",    "SM",     "This field is required."),

                new PropertyDefinition<bool>         ("IsValid",           "IV", true),
			    new PropertyDefinition<bool>         ("ValidateEmpty",     "VE", false),
                new EnumPropertyDefinition<ValidatorDisplay>("Display",    "VD", ValidatorDisplay.Static),
                
                new ControlIdPropertyDefinition("ValidatedControlId", "VC", null),
	
            }
       });
	}
}
