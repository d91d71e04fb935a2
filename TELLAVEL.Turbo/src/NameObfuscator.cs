/*
 * Gives each name a short unique string. First it tries the name's first character, then that
 * character with the case swapped. After that it takes successive `PickNext` values, passing over
 * single characters already used. For example, "Group" gets "G" and then "Grid" gets "g". An empty
 * name throws at `name[0]`.
 */
namespace TELLAVEL.Turbo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

	public class NameObfuscator
	{
	    private HashSet<string> _usedShorts = new HashSet<string>();
		private string _lastShort = "";
		

		public string ObfuscateName(string name)
		{
			string shrt = null;
			char shrtC = name[0];

			if (!_usedShorts.Contains(shrtC.ToString()))
			{
				_usedShorts.Add(shrtC.ToString());
				shrt = shrtC.ToString();
			}
			else
			{
				char shrtC2 = char.IsLower(shrtC) ? char.ToUpper(shrtC) : char.ToLower(shrtC);
				if (!_usedShorts.Contains(shrtC2.ToString()))
				{
					_usedShorts.Add(shrtC2.ToString());
					shrt = shrtC2.ToString();
				}
				else
				{
					do
					{
						// `_lastShort` persists across calls, so this sequence continues from
						// where it last stopped.
						_lastShort = _lastShort.PickNext();
					} while (_lastShort.Length == 1 && _usedShorts.Contains(_lastShort));

					shrt = _lastShort;
				}
			}

			return shrt;
		}
	}
}
