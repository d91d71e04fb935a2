/*
 * Validates a control's value by comparing it with one or two other values, each either a fixed
 * string or the value of another control found by ID. Every setting is kept in ViewState under its
 * property name and is listed in _clientProperties with a short code, so the client side gets the
 * same settings. DoValidate first marks the control invalid. It then converts values to the chosen
 * ValidationDataType through ConvertToOurType and picks the comparison values through
 * GetComparisonValue. Finally it sets the status for the chosen operator, flipping it when Negated
 * is set.
 */
using System;
using System.Linq;
using TELLAVEL.Web.Utils;
using System.Web.UI;
using System.ComponentModel;

namespace TELLAVEL.Turbo.Controls
{
    /// <summary>
    /// Validator comparing control's value using a given operator.
    /// </summary>
    public class CompareValidator : BaseValidator
    {
        /// <summary>
        /// Extends the base validator's client property list with this validator's settings, each
        /// paired with a short code and a default value.
        /// </summary>
        protected static Properties _clientProperties = TControl.Define(BaseValidator._clientProperties, 
            new BasePropertyDefinition[] { 
                new EnumPropertyDefinition<ValidationCompareOperator>("Operator", "O", ValidationCompareOperator.EqualText),
                new PropertyDefinition<bool>("Negated", "N", false),
                new EnumPropertyDefinition<ValidationDataType>("Type", "Ty", ValidationDataType.String),
                new PropertyDefinition<String>("ComparisonValue1", "CV1", null),
                new PropertyDefinition<String>("ComparisonValue2", "CV2", null),
                new ControlIdPropertyDefinition("ComparisonControl1Id", "CC1", null),
                new ControlIdPropertyDefinition("ComparisonControl2Id", "CC2", null),
                new EnumPropertyDefinition<ValidationValueUsage>("MainValueUsage", "MV", ValidationValueUsage.FirstValue),
                new EnumPropertyDefinition<ValidationValueUsage>("SecondValueUsage", "SV", ValidationValueUsage.SecondValue),
            }
        );

        [DefaultValue(ValidationCompareOperator.EqualText)]
        public ValidationCompareOperator Operator
        {
            get { return GetProperty<ValidationCompareOperator>("Operator"); }
            set { ViewState["Operator"] = value; }
        }

            
        [DefaultValue(false)]
        public Boolean Negated
        {
            get { return GetProperty<Boolean>("Negated"); }
            set { ViewState["Negated"] = value; }
        }

        [DefaultValue(ValidationDataType.String)]
        public ValidationDataType Type
        {
            get { return GetProperty<ValidationDataType>("Type"); }
            set { ViewState["Type"] = value; }
        }

        [DefaultValue("")]
        public String ComparisonValue1
        {
            get { return GetProperty<String>("ComparisonValue1"); }
            set { ViewState["ComparisonValue1"] = value; }
        }

        [DefaultValue("")]
        public String ComparisonValue2
        {
            get { return GetProperty<String>("ComparisonValue2"); }
            set { ViewState["ComparisonValue2"] = value; }
        }

        [DefaultValue("")]
        [MergableProperty(false),IDReferenceProperty()]
        [TypeConverter(typeof(TELLAVEL.Turbo.Design.ControlIdConverter<TELLAVEL.Turbo.Design.ValueDisplayControlIdLister>))]
        public String ComparisonControl1Id
        {
            get { return GetProperty<String>("ComparisonControl1Id"); }
            set { ViewState["ComparisonControl1Id"] = value; }
        }

        /// <summary>
        /// Looks up ComparisonControl1Id through the global lookup; an unknown ID, or a control
        /// that is not a BaseValueDisplayControl, gives null.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public BaseValueDisplayControl ComparisonControl1
        {
            get
            {
                return this.FindControlGlobal(ComparisonControl1Id) as BaseValueDisplayControl;
            }
        }

        [DefaultValue("")]
        [MergableProperty(false), IDReferenceProperty()]
        [TypeConverter(typeof(TELLAVEL.Turbo.Design.ControlIdConverter<TELLAVEL.Turbo.Design.ValueDisplayControlIdLister>))]
        public String ComparisonControl2Id
        {
            get { return GetProperty<String>("ComparisonControl2Id"); }
            set { ViewState["ComparisonControl2Id"] = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public BaseValueDisplayControl ComparisonControl2
        {
            get
            {
                return this.FindControlGlobal(ComparisonControl2Id) as BaseValueDisplayControl;
            }
        }

        /// <summary>
        /// The item that's being validated can come from the value of the first control, or from the "current" value of the first control.
        /// </summary>
        [DefaultValue(ValidationValueUsage.FirstValue)]
        public ValidationValueUsage MainValueUsage
        {
            get { return GetProperty<ValidationValueUsage>("MainValueUsage"); }
            set { ViewState["MainValueUsage"] = value; }
        }

        /// <summary>
        /// The item that's being compared againts item 1 can come from the value of the second control, or from the "current" value of the second control.
        /// </summary>
        [DefaultValue(ValidationValueUsage.SecondValue)]
        public ValidationValueUsage SecondValueUsage
        {
            get { return GetProperty<ValidationValueUsage>("SecondValueUsage"); }
            set { ViewState["SecondValueUsage"] = value; }
        }

        public CompareValidator()
            : base()
        {
        }

        protected internal override void RegisterIncludes(IncludeCollection includes)
        {
            base.RegisterIncludes(includes);
            includes.Add(Script.Coalesce);
            includes.Add(Script.Throw);
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Validators.CompareValidator.js", typeof(CompareValidator)));
        }

        public override Properties ClientProperties
        {
            get { return _clientProperties; }
        }

        /// <summary>
        /// Turns null into an empty string, then parses the text with the current culture. Empty
        /// text therefore throws for every type except String, and DoValidate's catch turns that
        /// exception into an invalid result. For Currency, "$1,234.50" loses its comma and dollar
        /// sign and becomes 1234.50m.
        /// </summary>
        private Object ConvertToOurType(Object v)
        {
            switch (Type)
            {
                case ValidationDataType.String:
                    return String.Concat(v??"");
                case ValidationDataType.Integer:
                    return Convert.ToInt64(String.Concat(v??""));
                case ValidationDataType.Double:
                    return Convert.ToDouble(String.Concat(v??""));
                case ValidationDataType.Date:
                    return Convert.ToDateTime(String.Concat(v ?? ""));
                case ValidationDataType.Currency:
                    return Convert.ToDecimal(RemoveCurrencySymbols(RemoveGroupingSymbols(String.Concat(v ?? ""))));
                default:
                    throw new NotImplementedException();
            }
        }


        private String RemoveCurrencySymbols(String text)
        {
            return text.Replace("$", "");
        }

        private String RemoveGroupingSymbols(String text)
        {
            return text.Replace(",", "");
        }

        /// <summary>
        /// FirstValue and SecondValue return the fixed strings. FirstControl and SecondControl
        /// return the referenced control's GenericValue, or null when that control is not found.
        /// </summary>
        private Object GetComparisonValue(ValidationValueUsage valueUsage)
        {
            switch (valueUsage)
            {
                case ValidationValueUsage.FirstValue:
                    return ComparisonValue1;
                case ValidationValueUsage.SecondValue:
                    return ComparisonValue2;
                case ValidationValueUsage.FirstControl:
                    return ComparisonControl1 == null ? null : ComparisonControl1.GenericValue;
                case ValidationValueUsage.SecondControl:
                    return ComparisonControl2 == null ? null : ComparisonControl2.GenericValue;
                default:
                    throw new ArgumentException("Unknown ValidationValueUsage.");
            }
        }

        protected override void DoValidate()
        {
            // This check sits outside the try, so a contain operator with a non-string Type throws
            // InvalidOperationException to the caller instead of just failing validation.
            if (Operator == ValidationCompareOperator.Contains || Operator == ValidationCompareOperator.IsContained)
            {
                if (Type != ValidationDataType.String)
                {
                    throw new InvalidOperationException("Unable to apply 'contain' operators to data types other than string.");
                }
            }
            // Because the status starts as invalid, any exception caught below, such as a failed
            // conversion, leaves the control invalid.
            SetValidStatus(false);
            Object value2, value1 = null;
            try
            {
                switch (Operator)
                {
                    case ValidationCompareOperator.Equal:
                        // Values are compared after conversion, so with Type Integer the texts
                        // "007" and "7" both become 7 and count as equal.
                        value2 = ConvertToOurType(GetComparisonValue(MainValueUsage));
                        value1 = ConvertToOurType(ValidatedValue);
                        SetValidStatus(Object.Equals(value1, value2) ^ Negated);
                        break;
                    case ValidationCompareOperator.EqualText:
                        // Compares the raw text forms ordinally, without conversion, so "007" and
                        // "7" differ here; a null value counts as an empty string.
                        value2 = GetComparisonValue(MainValueUsage);
                        value1 = ValidatedValue;
                        SetValidStatus(String.Equals((value1 ?? "").ToString(), (value2 ?? "").ToString()) ^ Negated);
                        break;
                    case ValidationCompareOperator.GreaterThan:
                    case ValidationCompareOperator.GreaterThanEqual:
                    case ValidationCompareOperator.Between:
                    case ValidationCompareOperator.BetweenOrEqual:
                        int c1;
                        int c2 = 0;
                        // MainValueUsage supplies the lower bound and SecondValueUsage the upper
                        // bound. c1 and c2 hold the validated value's order against each bound,
                        // and the upper bound is read only for the two Between operators.
                        value2 = ConvertToOurType(GetComparisonValue(MainValueUsage));
                        value1 = ConvertToOurType(ValidatedValue);
                        c1 = ((IComparable)value1).CompareTo(value2);
                        if (Operator == ValidationCompareOperator.Between || Operator == ValidationCompareOperator.BetweenOrEqual)
                        {
                            value2 = ConvertToOurType(GetComparisonValue(SecondValueUsage));
                            c2 = ((IComparable)value1).CompareTo(value2);
                        }

                        switch (Operator)
                        {
                            case ValidationCompareOperator.GreaterThan:
                                // For example, with Type Integer a validated 10 against 5 gives c1
                                // > 0 and passes GreaterThan, while 5 against 5 passes only
                                // GreaterThanEqual.
                                if (Negated) { SetValidStatus(c1 < 0); } else { SetValidStatus(c1 > 0); }
                                break;
                            case ValidationCompareOperator.GreaterThanEqual:
                                if (Negated) { SetValidStatus(c1 <= 0); } else { SetValidStatus(c1 >= 0); }
                                break;
                            case ValidationCompareOperator.Between:
                                // With bounds 1 and 10, a validated 5 passes Between. The values 1
                                // and 10 fail Between but pass BetweenOrEqual.
                                if (Negated) { SetValidStatus(c1 < 0 || c2 > 0); } else { SetValidStatus(c1 > 0 && c2 < 0); }
                                break;
                            case ValidationCompareOperator.BetweenOrEqual:
                                if (Negated) { SetValidStatus(c1 <= 0 || !(c2 < 0)); } else { SetValidStatus(c1 >= 0 && !(c2 > 0)); }
                                break;
                        }
                        break;
                    case ValidationCompareOperator.Contains:
                    case ValidationCompareOperator.IsContained:
                        // Both sides are compared as text whatever their source, using a
                        // culture-aware, case-insensitive search.
                        String s1 = (ValidatedValue ?? "").ToString(), s2 = (GetComparisonValue(MainValueUsage) ?? "").ToString();
                        switch (Operator)
                        {
                            // Contains asks whether the validated text holds the comparison text.
                            // An empty comparison text is found at index 0, so it always passes
                            // unless Negated is set.
                            case ValidationCompareOperator.Contains: SetValidStatus(s1.IndexOf(s2, StringComparison.CurrentCultureIgnoreCase) != -1 ^ Negated); break;
                            // IsContained reverses the roles, so a validated "abc" passes against
                            // a comparison text of "xABCy".
                            case ValidationCompareOperator.IsContained: SetValidStatus(s2.IndexOf(s1, StringComparison.CurrentCultureIgnoreCase) != -1 ^ Negated); break;
                        }
                        break;
                    case ValidationCompareOperator.DataTypeCheck:
                        // This branch has its own catch, so a failed conversion sets the result
                        // here and never reaches the outer catch; with Negated set, the check
                        // passes only for a value that does not convert.
                        try
                        {
                            value1 = ConvertToOurType(ValidatedValue);
                            SetValidStatus(!Negated);
                        }
                        catch
                        {
                            SetValidStatus(Negated);
                        }
                        break;
                }
            }
            catch
            {
                SetValidStatus(false);
            }
        }
    }
}
