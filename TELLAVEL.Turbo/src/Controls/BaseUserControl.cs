/*
 * Base class for user controls that exposes the hosting page as a TPage. It seals the Load,
 * PreRender, DataBinding and Unload overrides so derived controls can't replace them. Those
 * overrides and the shadowing events are hidden from editor member lists.
 */
using System;
using System.ComponentModel;
using System.Web.UI;

namespace TELLAVEL.Turbo.Controls
{
    public abstract class BaseUserControl : UserControl
    {
        private TPage _tPage;

        public TPage TPage
        {
            get
            {
                // Resolved lazily from Page and cached on first success; if the page is not a
                // TPage, the cast gives null, nothing is cached and the lookup repeats on every
                // read.
                if (_tPage == null)
                {
                    _tPage = Page as TPage;
                }

                return _tPage;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected sealed override void OnUnload(EventArgs e) { base.OnUnload(e); }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected sealed override void OnLoad(EventArgs e) { base.OnLoad(e); }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected sealed override void OnPreRender(EventArgs e) { base.OnPreRender(e); }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected sealed override void OnDataBinding(EventArgs e) { base.OnDataBinding(e); }

        [EditorBrowsable(EditorBrowsableState.Never)]
        new public event EventHandler Load;

        [EditorBrowsable(EditorBrowsableState.Never)]
        new public event EventHandler PreRender;

        [EditorBrowsable(EditorBrowsableState.Never)]
        new public event EventHandler DataBinding;

        [EditorBrowsable(EditorBrowsableState.Never)]
        new public event EventHandler Disposed;

        [EditorBrowsable(EditorBrowsableState.Never)]
        new public event EventHandler Unload;
    }
}
