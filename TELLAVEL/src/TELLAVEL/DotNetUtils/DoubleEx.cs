/*
 * Wraps Double.TryParse so callers can test a string, or get a nullable double that is null when
 * parsing fails.
 */
using System;

namespace TELLAVEL.DotNetUtils
{
	public static class DoubleEx
	{
		public static bool TryParse(string s)
		{
			double dummy;
			return Double.TryParse(s, out dummy);
		}
		public static double? Parse(string s)
		{
			double v;
			if (Double.TryParse(s, out v))
				return v;
			return null;
		}
	}
}
