using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace TELLAVEL.Turbo.Controls
{
    public abstract class BaseButton : BaseCommandControl
    {
        /// <summary>
        /// Adds Text, sent to the client as "Tx", on top of the value-display properties. It is
        /// flagged as HTML.
        /// </summary>
        protected static Properties _clientProperties = TControl.Define(BaseValueDisplayControl._clientProperties,
            new PropertyDefinition<string>[] { new PropertyDefinition<string>("Text", "Tx", null) { IsHTML = true } });

        /// <summary>Creates a new button and sets its <see cref="Text"/> property to the empty string "".</summary>
        public BaseButton()
        {
            Text = "";
        }

        /// <summary>Gets the dictionary of properties available on the client-side.</summary>
        public override Properties ClientProperties
        {
            get { return _clientProperties; }
        }

        /// <summary>
		/// Gets the text value of the button displayed to the user.
		/// </summary>
		[DefaultValue("")]
		[PersistenceMode(PersistenceMode.Attribute)]
		[Category("Appearance")]
		public string Text
        {
            get { return this.GetProperty<string>("Text"); }
            // Writes straight to ViewState, while reads go through GetProperty.
            set { ViewState["Text"] = value; }
        }

        /// <summary>
        /// Gets or generically sets the value (as an object) of this control. This property is inhereted by all subclasses and used through interfaces to implement interoperability among controls.
        /// </summary>
        public override object GenericValue
        {
            get
            {
                return Text;
            }
            set
            {
                Text = (string)value;
            }
        }

        /// <summary>
        /// Gets or sets the text value displayed to the user in its serialized form as a string. Most controls use this property as a proxy for <see cref="GenericValue"/> (which applies to any class) or <see cref="BaseValueControl{T}.Value"/> (which applies to <see cref="BaseValueControl{T}"/> subclasses). Some controls, such as date controls, hide their alternative SerializedValue with a generic <code>SerializedValue{T}</code> where the generic parameter is the type of their typed <see cref="BaseValueControl{T}.Value"/> property.
        /// </summary>
        protected internal override string SerializedValue
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }

        protected override void OnInit(System.EventArgs e)
        {
            base.OnInit(e);

            //auto generate id from text
            if (string.IsNullOrEmpty(ID) && !string.IsNullOrEmpty(Text))
                ID = "btn" + Text.RemoveNonAlphaNumericSymbols();
        }
    }

    /// <summary>
    /// Renders as a submit input and loads the input and button client scripts.
    /// </summary>
    public class Button : BaseButton
    {
        protected internal override void RegisterIncludes(IncludeCollection includes)
        {
            base.RegisterIncludes(includes);

            // InputControl.js is registered before Button.js, keeping this load order.
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Simple.InputControl.js", typeof(BaseCommandControl)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Simple.Button.js", typeof(BaseCommandControl)));
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "submit");
        }
    }
}
