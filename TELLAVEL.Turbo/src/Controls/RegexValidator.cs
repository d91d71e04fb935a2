/*
 * Validator that checks the validated control's text against a regular expression. On the server
 * it reads a file upload's file name, or else the control's generic value as a string. The client
 * side gets the same pattern through the "R" property and RegexValidator.js.
 */
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace TELLAVEL.Turbo.Controls
{
    public class RegexValidator : BaseValidator
    {
        public override Properties ClientProperties { get { return _clientProperties; } }
        /// <summary>
        /// Adds the pattern as client property "R", default "", to the base validator properties.
        /// </summary>
        protected static Properties _clientProperties = Define(BaseValidator._clientProperties,
            new[] { new PropertyDefinition<string>("Regex", "R", "") });

        [DefaultValue("")]
        public string Regex { get { return GetProperty<string>("Regex"); } set { ViewState["Regex"] = value; } }

        protected internal override void RegisterIncludes(IncludeCollection includes)
        {
            base.RegisterIncludes(includes);
            includes.Add(Script.String_IsNullOrEmpty);
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Validators.RegexValidator.js", typeof(RegexValidator)));
        }

        protected override void DoValidate()
        {
            // An empty pattern or no validated control counts as valid, so the validator passes
            // rather than fails.
            if(string.IsNullOrEmpty(Regex) || ValidatedControl == null) { SetValidStatus(true); return; }

            string text = "";
            // For a file upload, the file name is tested, not the contents; any other control's
            // value is converted with ToString, and null is tested as "".
            if(ValidatedControl is FileUpload) text = ((FileUpload)ValidatedControl).Value.Name;
            else if(ValidatedControl.GenericValue != null) text = ValidatedControl.GenericValue.ToString();

            // A new Regex is built on each validation; IsMatch succeeds on a match anywhere unless
            // the pattern is anchored, so "\d+" matches "a1".
            SetValidStatus(new Regex(Regex).IsMatch(text));
        }
    }
}
