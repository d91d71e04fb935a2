/*
 * Replaces ##name## placeholders in a template with values read from registered objects. AddObject
 * files each object under a prefix. Resolve treats the text before a placeholder's first dot as a
 * prefix and evaluates the rest against that prefix's objects, then falls back to the objects
 * under the empty prefix using the full name. The ResolvePlaceholder event then sees that result
 * and may replace it, and whatever Result holds afterwards is inserted.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace TELLAVEL.DotNetUtils
{
    public class TemplateParser
    {
        private const string PlaceHolderStartMarker = "##";
        private const string PlaceHolderEndMarker = "##";

        public string Parse(string template)
        {
            return DoParse(template);
        }

        /// <summary>
        /// Objects grouped by prefix in insertion order; a null prefix is stored as the empty
        /// string.
        /// </summary>
        private Dictionary<string, List<object>> _objects = new Dictionary<string, List<object>>();
        public void AddObject(object obj, string prefix)
        {
            if (prefix == null)
            {
                prefix = "";
            }
            if (!_objects.ContainsKey(prefix))
            {
                _objects[prefix] = new List<object>();
            }
            _objects[prefix].Add(obj);
        }

        public event ResolvePlaceholderEventHandler ResolvePlaceholder;

        protected virtual string Resolve(string placeHolder)
        {
            string result = null;
            int firstdot = placeHolder.IndexOf(".");
            if (firstdot != -1)
            {
                string prefix = placeHolder.Substring(0, firstdot);
                if (_objects.ContainsKey(prefix))
                {
                    result = TryEvalPlaceholder(_objects[prefix], placeHolder.Substring(firstdot + 1));
                }
            }
            // The fallback also runs when the prefix matched but yielded null, and it evaluates
            // the whole placeholder, prefix included.
            if ((result == null) && (_objects.ContainsKey("")))
            {
                result = TryEvalPlaceholder(_objects[""],  placeHolder);
            }

            ResolvePlaceholderEventArgs rpa = new ResolvePlaceholderEventArgs(placeHolder);
            rpa.Result = result;
            OnResolvePlaceholder(rpa);
            return rpa.Result;
        }

        /// <summary>
        /// Returns the text of the first object whose evaluation does not throw; a null value ends
        /// the search instead of trying later objects.
        /// </summary>
        private string TryEvalPlaceholder(List<object> list, string placeholder)
        {
            object placeholderValue;
            foreach (object o in list)
            {
                try
                {
                    placeholderValue = _ObjectExtensions.Eval(o, placeholder);
                    if (placeholderValue == null)
                    {
                        return null;
                    }
                    return placeholderValue.ToString();
                }
                catch
                {
                    continue;

                }
            }
            return null;

        }

        protected string DoParse(string template)
        {
            StringBuilder resultString = new StringBuilder();
            string currentPlaceholder;
            int startPos, endPos;
            int lastIndex = 0;
            int firstIndex = 0;
            while (firstIndex < template.Length)
            {
                // Start and end markers are the same string, so the next "##" after a start closes
                // it; a lone "##" with no partner is copied through unchanged.
                firstIndex = template.IndexOf(PlaceHolderStartMarker, lastIndex);
                if (firstIndex == -1)
                {
                    break;
                }
                startPos = firstIndex + PlaceHolderStartMarker.Length;
                endPos = template.IndexOf(PlaceHolderEndMarker, startPos);
                if (endPos == -1)
                {
                    break;
                }
                currentPlaceholder = template.Substring(startPos, endPos - startPos);
                resultString.Append(template.Substring(lastIndex, firstIndex - lastIndex));
                // A null result appends nothing, so an unresolved placeholder disappears from the
                // output.
                resultString.Append(Resolve(currentPlaceholder));
                lastIndex = endPos + PlaceHolderEndMarker.Length;
            }

            // Copies the text after the last replaced placeholder, or the whole template if none
            // was found.
            resultString.Append(template.Substring(lastIndex, template.Length - lastIndex));
            return resultString.ToString();


        }

        protected virtual void OnResolvePlaceholder(ResolvePlaceholderEventArgs e)
        {
            if (ResolvePlaceholder != null)
            {
                ResolvePlaceholder(this, e);
            }

        }

    }

    /// <summary>
    /// Result starts as the parser's own value, and handlers may overwrite it.
    /// </summary>
    public class ResolvePlaceholderEventArgs : EventArgs
    {
        private string _placeholder;

        public ResolvePlaceholderEventArgs(string placeholder)
        {
            _placeholder = placeholder;
        }

        public string Placeholder
        {
            get { return _placeholder; }
        }   
        
        public string Result { get; set; }
    }
}
