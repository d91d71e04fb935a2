/*
 * File input control whose value is an UploadedFile. When the page reports JavaScript on, it
 * renders an iframe pointing at the TurboFileUpload.axd handler. The file then arrives through an
 * upload operation whose key is posted as the serialized value. Otherwise it renders a plain file
 * input, Page_Load switches the form to multipart encoding, and LoadStateValue takes the file from
 * the posted files. Reads of the serialized value return an empty string.
 */
using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;

namespace TELLAVEL.Turbo.Controls
{
    public class FileUpload : BaseComplexValueControl<UploadedFile>
    {
        public FileUpload() 
        {
            Tag = HtmlTextWriterTag.Span;
        }

        public override bool CanReceiveFocus { get { return true; } }

        protected internal override string SerializedValue
        {
            // The value is never sent back as a string, so no file travels to the client this way.
            get { return String.Empty; }
            set
            {
                UploadedFile file = null;
                // A null or empty key sets Value to null.
                if (!String.IsNullOrEmpty(value))
                {
                    // find the file
                    var op = FileUploadOperation.Get(HttpContext.Current, value);
                    if (op != null)
                    {
                        // we can only support one file
                        file = op.Files[0];
                        // The operation is removed once its file is taken, so this read consumes
                        // it.
                        FileUploadOperation.Remove(HttpContext.Current, op);
                    }
                }
                Value = file;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Subscribed in OnInit so the form encoding is set during Load, before the form
            // renders.
            Page.Load += new EventHandler(Page_Load);
        }

        protected internal override void RegisterIncludes(Turbo.IncludeCollection includes)
        {
            base.RegisterIncludes(includes);
            includes.Add(Script.JsonWriter);
            includes.Add(Script.Element_ClearChildNodes);
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.FileUpload.FileUpload.js", typeof(FileUpload)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.FileUpload.FileUploadContext.js", typeof(FileUpload)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.FileUpload.FileUploadProgress.js", typeof(FileUpload)));
            includes.Add(Script.Turbo);
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.FileUpload.TurboFileUpload.js", typeof(FileUpload)));
        }

        /// <summary>
        /// Files posted directly under this control's UniqueID take the place of the value the base
        /// class loaded; only the first match with a file name is used.
        /// </summary>
        protected override void LoadStateValue(NameValueCollection nvc)
        {
            base.LoadStateValue(nvc);
            foreach (UploadedFile file in _HttpContextExtensions.get_Files(HttpContext.Current))
            {
                // A file input left empty posts a part with no file name: no file.
                if (String.Equals(file.ControlUniqueID, this.UniqueID) && file.Name.Length > 0)
                {
                    Value = file;
                    break;
                }
            }
        }

        void Page_Load(object sender, EventArgs e)
        {
            // if javascript is disabled, we need to do a regular submit.
            if (!this.TPage.JavaScript.GetValueOrDefault() || !this.TPage.JavaScript.HasValue)
            {
                // Runs when JavaScript is false or unknown, matching the plain input branch of
                // RenderContents; a file input only posts its content with multipart encoding.
                Page.Form.Enctype = "multipart/form-data";
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            // Gives the client script the resolved application root, for example / or /app/ under
            // a virtual directory.
            writer.AddAttribute("AppRootUrl", ResolveUrl("~/"));
        }

        /// <summary>
        /// Left empty in place of the base version, which would write set_SerializedValue; this
        /// control's serialized value is always empty.
        /// </summary>
        public override void RenderLoadScriptInternal(HtmlTextWriter writer, string varName)
        { 
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            // Only an explicit true selects the iframe; false or null falls back to the plain file
            // input.
            if (this.TPage != null && this.TPage.JavaScript.GetValueOrDefault() && this.TPage.JavaScript.HasValue)
            {
                string cacheBuster;
                lock (_rnd) cacheBuster = _rnd.Next(0,Int32.MaxValue).ToString();
                // Example: ClientID File1 and number 12345 give
                // ~/TurboFileUpload.axd?i=File1&t=12345 before resolving; the random t makes each
                // render a new URL.
                var url = ResolveUrl(String.Format("~/TurboFileUpload.axd?i={0}&t={1}", this.ClientID ,cacheBuster));
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "220px");
                writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "26px");
                writer.AddAttribute("frameborder", "0");
                writer.AddAttribute("scrolling", "no");
                writer.AddAttribute("allowtransparency", "yes");
                writer.AddAttribute(HtmlTextWriterAttribute.Src, url);
                writer.RenderBeginTag(HtmlTextWriterTag.Iframe);
                writer.Write(" ");
                writer.RenderEndTag();
            } 
            else
            {
                // Named by UniqueID so that LoadStateValue can match the posted file's
                // ControlUniqueID.
                writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "file");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
            }
        }

        /// <summary>
        /// Shared by all requests; System.Random is not thread-safe, so it is used under a lock.
        /// </summary>
        private static readonly Random _rnd = new Random();
    }
}
