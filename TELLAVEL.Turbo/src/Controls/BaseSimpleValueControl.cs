/*
 * Provides the common base for simple value controls. Registering includes adds the shared
 * simple-control scripts after the base class's own, and the id attribute is rendered when
 * `RenderIdAttribute` is set or the control is templated.
 */
namespace TELLAVEL.Turbo.Controls
{
    using System.ComponentModel;
    using System.Web.UI;

    [PersistChildren(false)]
    [ParseChildren(true)]
    public abstract class BaseSimpleValueControl : BaseValueDisplayControl, ISimpleControl, ICanRenderIdAttribute
    {
        [DefaultValue(false)]
        public virtual bool RenderIdAttribute { get; set; }

        protected internal override void RegisterIncludes(IncludeCollection includes)
        {
            base.RegisterIncludes(includes);
            SimpleControlCommon.RegisterIncludes(this, includes);
        }

        protected override bool IsIdAttributeRendered()
        {
            return RenderIdAttribute || IsTemplated;
        }

        protected BaseSimpleValueControl() {}
    }
}
