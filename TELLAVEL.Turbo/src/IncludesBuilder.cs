/*
 * Builds the script or stylesheet include tags for a page. Contents marked as combinable are
 * buffered and joined into one include, whose URL comes from makeUrl, when the buffer is flushed.
 * A flush happens before any separate include and whenever Includes is read, so tags keep the
 * order in which items were appended. Separate items get their own tag, pointing either at a
 * generated URL for their content or at the URL the caller supplies. StylesBuilder also starts a
 * new include whenever the path changes between consecutive styles.
 */
using System;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo
{
    internal abstract class BaseIncludesBuilder : IDisposable
    {
        private readonly IObfuscator _obfuscator;
        /// <summary>
        /// Writer for the accumulated tags, backed by _swScriptTags.
        /// </summary>
        protected readonly Html32TextWriter _includes;
        private StringWriter _swScriptTags = new StringWriter();
        /// <summary>
        /// Pending combined content not yet turned into an include.
        /// </summary>
        private StringBuilder _contents = new StringBuilder();
        private readonly bool _combineAll;
        private readonly bool _optimizeAll;
        private readonly bool _serveAsResources;
        private readonly Func<BaseIncludesBuilder, string, string> _makeUrl;

        public BaseIncludesBuilder(IObfuscator obfuscator, bool combineAll, bool optimizeAll, bool serveAsResources, Func<BaseIncludesBuilder, string, string> makeUrl)
        {
            _includes = new Html32TextWriter(_swScriptTags);

            _obfuscator = obfuscator;
            _combineAll = combineAll;
            _optimizeAll = optimizeAll;
            _serveAsResources = serveAsResources;
            _makeUrl = makeUrl;
        }

        public string Contents
        {
            get { return _contents.ToString(); }
        }

        public string Includes
        {
            // Flushes first so buffered content is emitted; reading again adds nothing new because
            // the buffer is then empty.
            get { Flush(); return _swScriptTags.ToString(); }
        }

        public virtual void Append(bool combine, bool optimize, Func<string> getContents, Func<string> getUrl = null)
        {
            // Combining needs both the item's flag and the builder's; optimizing likewise needs
            // both flags.
            if (combine && _combineAll)
            {
                var content = getContents();
                content = _obfuscator.Obfuscate(content, optimize && _optimizeAll);

                _contents.Append(content);
                _contents.Append("\r\n");
            }
            else
            {
                // Flushing first keeps order, e.g. A and B combinable then C not gives one tag for
                // A+B followed by a tag for C.
                Flush();
                // Content is passed through makeUrl when serving as resources, when optimizing, or
                // when no URL getter is given; otherwise the caller's URL is used as is.
                if (_serveAsResources || (optimize && _optimizeAll) || getUrl == null)
                {
                    var content = getContents();
                    content = _obfuscator.Obfuscate(content, optimize && _optimizeAll);

                    AppendInclude(_makeUrl(this, content));
                }
                else
                {
                    AppendInclude(getUrl());
                }
            }
        }

        public void Dispose()
        {
            _includes.Dispose();
            _swScriptTags.Dispose();
        }

        protected abstract void AppendInclude(string url);

        private void Flush()
        {
            if (_contents.Length > 0)
            {
                var contentsString = _contents.ToString();
                // The buffer is emptied before the include is written, so each piece of content is
                // emitted once.
                _contents.Remove(0, _contents.Length);

                AppendInclude(_makeUrl(this, contentsString));
            }
        }

        protected abstract string ContentType { get; }
    }

    internal class ScriptsBuilder : BaseIncludesBuilder
    {
        public ScriptsBuilder(IObfuscator obfuscator, bool combineAll, bool optimizeAll, bool serveAsResources, Func<BaseIncludesBuilder, string, string> makeUrl)
            : base(obfuscator, combineAll, optimizeAll, serveAsResources, makeUrl)
        {
        }

        protected override void AppendInclude(string url)
        {
            _includes.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
            _includes.AddAttribute(HtmlTextWriterAttribute.Src, url);
            _includes.RenderBeginTag(HtmlTextWriterTag.Script);
            _includes.Write(" ");
            _includes.RenderEndTag();
        }

        protected override string ContentType
        {
            get { return "text/javascript"; }
        }
    }

    internal class StylesBuilder : BaseIncludesBuilder
    {
        /// <summary>
        /// Path of the previous style; null until the first Append.
        /// </summary>
        internal string _lastPath;

        public StylesBuilder(IObfuscator obfuscator, bool combineAll, bool optimizeAll, bool serveAsResources, Func<BaseIncludesBuilder, string, string> makeUrl)
            : base(obfuscator, combineAll, optimizeAll, serveAsResources, makeUrl)
        {
        }

        /// <summary>
        /// The four-argument form is a compile error for callers and throws if reached, so styles
        /// always go through the overload that takes a path.
        /// </summary>
        [Obsolete("", true)]
        public override void Append(bool combine, bool optimize, Func<string> getContents, Func<string> getUrl)
        {
            throw new NotSupportedException();
        }

        public void Append(bool combine, bool optimize, string path, Func<string> getContents, Func<string> getUrl)
        {
            // A path differing from the previous one, ignoring case, forces a separate include,
            // which also flushes pending combined styles, e.g. two styles under one path combine
            // but a third under another path does not join them.
            if (_lastPath != null && !_lastPath.Equals(path, StringComparison.CurrentCultureIgnoreCase))
            {
                combine = false;
            }

            _lastPath = path;

            base.Append(combine, optimize, getContents, getUrl);
        }




        protected override string ContentType
        {
            get { return "text/css"; }
        }

        protected override void AppendInclude(string url)
        {
            _includes.AddAttribute(HtmlTextWriterAttribute.Type, "text/css");
            _includes.AddAttribute(HtmlTextWriterAttribute.Href, url);
            _includes.AddAttribute(HtmlTextWriterAttribute.Rel, "stylesheet");
            _includes.RenderBeginTag(HtmlTextWriterTag.Link);
            _includes.RenderEndTag();
        }
    }
}
