using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace QQAnalyzer
{
	/// <summary>
	/// Fixes for text that messengers store in odd ways.
	/// </summary>
	internal static class EvilTweaks
	{
		#region Privates...
		private static readonly Regex hexHtmlValueRegex = new Regex("&#x(?<code>[0-9a-fA-F]+);");
		#endregion

		#region Publics...
		/// <summary>
		/// Turns hexadecimal HTML character references (&amp;#x41;) into the characters they stand for.
		/// </summary>
		public static void ChangeHexHtmlValues(ref string text)
		{
			text = EvilTweaks.hexHtmlValueRegex.Replace(text, match => char.ConvertFromUtf32(
				int.Parse(match.Groups["code"].Value, NumberStyles.HexNumber)));
		}
		#endregion
	}
}
