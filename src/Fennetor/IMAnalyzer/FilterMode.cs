namespace Fennetor.IMAnalyzer
{
    /// <summary>
    /// Mode of filtering.
    /// </summary>
    internal enum FilterMode
    {
        /// <summary>
        /// No filtering.
        /// </summary>
        None,

        /// <summary>
        /// Filer by first letters.
        /// </summary>
        ByFirstLetters,

        /// <summary>
        /// Filter contacts with history absense.
        /// </summary>
        ByHistoryAbsense
    }
}
