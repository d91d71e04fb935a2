/*
 * Base for templates that instantiate an ITemplate into a container control, collect the bound
 * value controls inside it, fill them with data, and render the container. The order is Init, then
 * FindValueControls, then Populate or Bind. ValueControls stays null until FindValueControls has
 * run. PrepareMarkupAndScript renders the container and splits the output into markup and script.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TELLAVEL.DotNetUtils;
using TELLAVEL.JSON;
using TELLAVEL.Turbo.Controls;
using TELLAVEL.Web.Utils;
using TELLAVEL.Win.Utils.Design;
using System.ComponentModel;
using System.Web.UI;
using System.IO;

namespace TELLAVEL.Turbo
{
    public abstract class MarkupTemplate : BaseMarkupTemplate
    {
        #region Local fields

        protected ITemplate _template;
        internal TemplateInstance _instance;

        private BaseTemplateContainer _container;
        private BaseValueDisplayControl[] _valueControls;

        #endregion

        #region Construction and initialization

        public MarkupTemplate(string name, TemplateInstance instance)
            : base(name)
        {
            _instance = instance;
            // CreateContainer is called from this constructor, so a subclass override runs before
            // the subclass constructor body and cannot rely on fields set there.
            _container = CreateContainer();
            _container.ID = name;
        }

        protected abstract BaseTemplateContainer CreateContainer();

        #endregion

        #region Public properties

        public Control Container { get { return _container; } } 
        public BaseValueDisplayControl[] ValueControls { get { return _valueControls; } }

        #endregion

        #region Main algorithm methods

        public virtual void Init()
        {
            // Registers the template script when a current page exists, then instantiates the
            // template only if one is set.
            if (TPage.Current != null)
                TPage.Current.Includes.Add(TELLAVEL.Turbo.Script.Template);
            if (_template != null)
                _template.InstantiateIn(Container);
        }

        public virtual void FindValueControls()
        {
            var valueControls = new List<BaseValueDisplayControl>();
            Container.ForEachRecursive(delegate (BaseValueDisplayControl c)
            {
                // Skip the subtrees of nested naming containers
                if (c is INamingContainer && c != Container)
                    return RecursiveResult.IgnoreSubTree;
                // Only controls whose binding has something set are collected.
                if (c.Data.Anything)
                    valueControls.Add(c);
                return RecursiveResult.Continue;
            });

            _valueControls = valueControls.ToArray();
        }

        /// <summary>
        /// Merges every field path used by the value controls into the fields tree. Each segment
        /// that getPropertiesByPath returns for a path is matched by ObjectProperty at the current
        /// level, and the walk then descends into that node's Children. A missing node is created
        /// with a null JSON name. For example, paths "A.B" and "A.C" produce one A node with
        /// children B and C.
        /// </summary>
        public void Populate(List<PropertyPair> fields, Func<string, string[]> getPropertiesByPath)
        {
            foreach (var vc in ValueControls)
            {
                var fieldPaths = new List<string>();

                if (!string.IsNullOrEmpty(vc.Data.Field))
                    fieldPaths.Add(vc.Data.Field);

                foreach (PropertyBinding pb in vc.Data.Properties)
                    if (!string.IsNullOrEmpty(pb.Field))
                        fieldPaths.Add(pb.Field);

                foreach (var fieldPath in fieldPaths)
                {
                    var properties = getPropertiesByPath(fieldPath);
                    var level = fields;

                    foreach (var property in properties)
                    {
                        PropertyPair pp = null;

                        // Comparison is ordinal and case-sensitive, so "Name" and "name" become
                        // separate nodes.
                        foreach (PropertyPair item in level)
                            if (string.Equals(item.ObjectProperty, property))
                            {
                                pp = item;
                                break;
                            }

                        if (pp == null)
                        {
                            pp = new PropertyPair(property, null);
                            level.Add(pp);
                        }
                        level = pp.Children;
                    }
                }
            }
        }

        /// <summary>
        /// For each value control, the main binding sets GenericValue and each bound property
        /// binding sets _State under its PropertyName. Each value comes from evaluate applied to
        /// the binding's Field.
        /// </summary>
        public virtual void Bind(Func<string, object> evaluate)
        {
            foreach (BaseValueDisplayControl vc in ValueControls)
            {
                if (Bind_IsBound(vc.Data))
                    vc.GenericValue = Bind_Evaluate(vc.Data, evaluate);
                foreach (PropertyBinding pb in vc.Data.Properties)
                    if (Bind_IsBound(pb))
                        vc._State[pb.PropertyName] = Bind_Evaluate(pb, evaluate);
            }
        }

        private bool Bind_IsBound(BaseBinding binding)
        {
            // A binding counts as bound only when its Direction includes the Bind flag and its
            // Field is non-empty.
            return ((binding.Direction & DataDirection.Bind) == DataDirection.Bind) && !string.IsNullOrEmpty(binding.Field);
        }

        private object Bind_Evaluate(BaseBinding binding, Func<string, object> evaluate)
        {
            // A non-empty Format takes precedence and receives the value as argument 0; for
            // example, "{0:N2}" with 3.5 gives "3.50" in a culture that uses a dot. Without a
            // Format, a String binding turns null into "". Any other type is returned as
            // evaluated.
            object value = evaluate(binding.Field);
            if (!string.IsNullOrEmpty(binding.Format))
                value = string.Format(binding.Format, value);
            else if (binding.BindingType == ValidationDataType.String)
                value = (value ?? "").ToString();
            return value;
        }

        protected override void PrepareMarkupAndScript()
        {
            string rendering = "";
            using (var sw = new StringWriter())
            using (var hw = new HtmlTextWriter(sw))
            {
                // Renders the container into a string, which HtmlTools then splits into its markup
                // part and its script part.
                _container.DoRender(hw);
                rendering = sw.ToString();
            }

            SetMarkup(HtmlTools.GetMarkup(rendering));
            SetScript(HtmlTools.GetScript(rendering));
        }

        #endregion

        #region JSON

        public override void SerializeContents(JsonWriter jw)
        {
            base.SerializeContents(jw);
        }

        #endregion
    }
}
