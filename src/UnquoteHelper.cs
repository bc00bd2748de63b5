/*
 * Holds one static Regex field, tagRegex, shared by the whole class.
 */
using System.Text.RegularExpressions;

internal sealed class UnquoteHelper
{
    private static Regex tagRegex;
}
