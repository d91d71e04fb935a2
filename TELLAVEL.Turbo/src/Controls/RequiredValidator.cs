/*
 * Requires a value in the validated field, or in each required field of a container. A container
 * with several required fields gets one cloned validator per extra field, each inserted next to
 * this one.
 */
namespace TELLAVEL.Turbo.Controls
{
    using System.Linq;
    using System.ComponentModel;
	/// <summary>
	/// Marks a field as invalid when its value is null or its text is empty or white space.
	/// </summary>
	public class RequiredValidator : BaseValidator
	{
	    public RequiredValidator()
		{
            // With `ValidateEmpty` on, `Validate` always calls `DoValidate`, which is what lets an
            // empty field be marked invalid.
            ValidateEmpty = true;
		}

        /// <summary>
        /// Overridden only so the designer's default matches the constructor's true.
        /// </summary>
        [DefaultValue(true)]
        public override bool ValidateEmpty
        {
            get { return base.ValidateEmpty;  }
            set { base.ValidateEmpty = value; }
        }

        protected internal override void RegisterIncludes(IncludeCollection includes)
        {
            base.RegisterIncludes(includes);
            includes.Add(Script.String_IsNullOrEmpty);

            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Validators.RequiredValidator.js", typeof(RequiredValidator)));
        }

        protected override void DoValidate()
        {
            // White space alone counts as empty, as on the client.
            SetValidStatus(ValidatedControl.GenericValue != null &&
                           ValidatedControl.GenericValue.ToString().Trim() != "");
        }

        /// <summary>
        /// Unlike the base, this uses the container's required fields rather than its single
        /// validatable one. A container with none leaves this validator unresolved and unregistered
        /// but visible.
        /// </summary>
        protected override void ResolveValidatedControl()
        {
            if (ValidatedControl == null)
            {
                if (ValidatedValueControlContainer != null)
                {
                    if (ValidatedValueControlContainer.RequiredValidationFields.Any())
                    {
                        // Each clone is inserted directly after this validator. For fields A, B
                        // and C, B is inserted and then C at the same index, so the order becomes
                        // this, C, B, and this one then takes A. Clones get ids of the form
                        // id$fieldId and `Dynamic` display.
                        foreach(var vc in ValidatedValueControlContainer.RequiredValidationFields.Skip(1))
                        {
                            var newValidator = new RequiredValidator()
                            {
                                ID = ID + "$" + vc.ID,
                                ValidatedControlId = vc.UniqueID,
                                InlineMessage = InlineMessage,
                                SummaryMessage = SummaryMessage,
                                Display = ValidatorDisplay.Dynamic
                            };

                            Parent.Controls.AddAt(Parent.Controls.IndexOf(this) + 1, newValidator);                        
                        }

                        ValidatedControlId = ValidatedValueControlContainer.RequiredValidationFields.First().UniqueID;
                        // The new id names a field, so the second pass finds `ValidatedControl`
                        // and stops.
                        ResolveValidatedControl();
                    }
                }
                else
                {
                    Visible = false;
                }
            }
        }
	}
}
