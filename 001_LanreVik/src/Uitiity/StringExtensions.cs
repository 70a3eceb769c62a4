/*
 * Adds an extension that upper-cases a string using culture-invariant casing rules.
 */
using System;

namespace LanreVik.Uitiity
{
	public static class StringExtensions
	{
		public static string ToInvariantUpper(this string value)
            => value.ToUpperInvariant();
	}
}
