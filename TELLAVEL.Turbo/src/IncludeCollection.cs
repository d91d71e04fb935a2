/*
 * Ordered set of includes: each include is kept once, in the order of its first addition, with a
 * hash set for membership tests. Adding a Script first adds its dependency scripts recursively and
 * then its own resource includes. It also records that its first include depends on the includes
 * of its required scripts and, separately, of its optional scripts. Enumerating as BaseInclude
 * gives the ordered list; enumerating as key/value pairs gives only the optional dependency map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using TELLAVEL.Web.Utils;
using TELLAVEL.DotNetUtils;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo
{
	public class IncludeCollection: IEnumerable<BaseInclude>, IEnumerable<KeyValuePair<BaseInclude, IEnumerable<BaseInclude>>>
	{
		private List<BaseInclude> _list = new List<BaseInclude>();
		private HashSet<BaseInclude> _hash = new HashSet<BaseInclude>();

		public void Add(BaseInclude include)
		{
			// A duplicate is ignored, so an include keeps the position of its first addition.
			if (!_hash.Contains(include))
			{
				_list.Add(include);
				_hash.Add(include);
			}
		}

		public void Add(Script script)
		{
			Script[] dependencies = script.GetDependencies();
			foreach (Script dependency in dependencies)
			{
				// Dependencies are added before the script's own includes, so they come earlier in
				// the list.
				this.Add(dependency);
			}

			var includes = script.GetIncludes();
			foreach (ScriptResourceInclude include in includes)
			{
				this.Add(include);
			}

			if(dependencies.Any())
			{
				// Uses includes.First(), so a script with dependencies must return at least one
				// include.
				this.AddIncludeDependency(
				    includes.First(),
				    dependencies.SelectMany(s => s.GetIncludes()).Cast<BaseInclude>().Distinct()
				);
			}

			Script[] optDependencies = script.GetOptionalDependencies();
			if (optDependencies.Any())
			{
				this.AddOptionalIncludeDependency(
				    includes.First(),
				    optDependencies.SelectMany(s => s.GetIncludes()).Cast<BaseInclude>().Distinct()
				);
			}
		}

		public bool Contains(BaseInclude include)
		{
			return _hash.Contains(include);
		}

		public IEnumerator<BaseInclude> GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		Dictionary<BaseInclude, IEnumerable<BaseInclude>> _optionalIncludesDependencies = new Dictionary<BaseInclude, IEnumerable<BaseInclude>>();

		IEnumerator<KeyValuePair<BaseInclude, IEnumerable<BaseInclude>>> IEnumerable<KeyValuePair<BaseInclude, IEnumerable<BaseInclude>>>.GetEnumerator()
		{
			return _optionalIncludesDependencies.GetEnumerator();
		}

		public void AddOptionalIncludeDependency(BaseInclude include, IEnumerable<BaseInclude> dependencies)
		{
			// A later call for the same include replaces its entry; the same holds for
			// AddIncludeDependency.
			_optionalIncludesDependencies[include] = dependencies;
		}

		private Dictionary<BaseInclude, IEnumerable<BaseInclude>> _includesDependencies = new Dictionary<BaseInclude, IEnumerable<BaseInclude>>();

		public void AddIncludeDependency(BaseInclude include, IEnumerable<BaseInclude> dependencies)
		{
			_includesDependencies[include] = dependencies;
		}


		/// <summary>
		/// Moves before to just ahead of after. The after include must be in the list; otherwise
		/// IndexOf returns -1 and Insert throws, with before already removed.
		/// </summary>
		public void EnsureIncludeOrder(BaseInclude before, BaseInclude after)
		{
			_list.Remove(before);

			int index = _list.IndexOf(after);
			// Example: with list A,B,C, before C and after A, removing C leaves A,B, the index is
			// 0, and the result is C,A,B.
			_list.Insert(index, before);
		}
	}
}
