/*
 * Holds two helpers: a converter between comma-joined text and string lists, and a list that sets
 * its owner on each item added to it.
 */
using System;
using System.Collections.Generic;
using TELLAVEL.DotNetUtils;
using TELLAVEL.Web.Utils;
using TELLAVEL.Win.Utils.Design;
using TELLAVEL.Win.Utils;
using System.Collections;

namespace TELLAVEL.Turbo
{
    public class MultiStringConverter : BaseMultiPartConverter<String>
    {
        protected override string CreateStringFromCollection(IList<string> value)
        {
            // Joins the strings with commas, keeping each string exactly as given.
            return value.GetJoinedString(",", false, delegate(string s) { return s; });
        }

        protected override string CreateElementFromString(string part)
        {
            return part;
        }
    }


    public class ComponentCollection<T, O> : VList<T>, ISubComponent<O>
        where T : IAddedSubComponent<O>
    {
        private O _owner;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="owner">Owner of the collection.</param>
        public ComponentCollection(O owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Gets the owner of the collection.
        /// </summary>
        public O Owner
        {
            get { return _owner; }
        }
        /// <summary>
        /// Owner is set after the base handler runs, so each added item reports this collection's
        /// owner rather than the collection itself.
        /// </summary>
        protected override void OnItemAdded(T item)
        {
            base.OnItemAdded(item);
            item.Owner = Owner;
        }
    }
}
