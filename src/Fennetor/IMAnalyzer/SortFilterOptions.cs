/*
 * Fixed set of a sort mode, a filter mode and the first letters for filtering, plus a shared
 * default that neither sorts nor filters.
 */
namespace Fennetor.IMAnalyzer
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Object container for sort and filter operation options.
    /// </summary>
    internal partial class SortFilterOptions
    {
        /// <summary>
        /// Mode to sort contacts.
        /// </summary>
        public readonly SortMode SortMode;

        /// <summary>
        /// Mode to filter contacts.
        /// </summary>
        public readonly FilterMode FilterMode;

        /// <summary>
        /// First letters to search, if filter mode is ByFirstLetters.
        /// </summary>
        public readonly string FirstLetters;

        /// <summary>
        /// Default sort and filter options.
        /// </summary>
        private static SortFilterOptions defaultValue;

        /// <summary>
        /// Initializes a new instance of the SortFilterOptions class.
        /// </summary>
        /// <param name="sortMode">Mode to sort contacts.</param>
        /// <param name="filterMode">Mode to filter contacts.</param>
        /// <param name="firstLetters">First letters to search, if filter mode is ByFirstLetters.</param>
        public SortFilterOptions(SortMode sortMode, FilterMode filterMode, string firstLetters)
        {
            SortMode = sortMode;
            FilterMode = filterMode;
            FirstLetters = firstLetters;
        }

        /// <summary>
        /// Gets default sort and filter options.
        /// </summary>
        public static SortFilterOptions Default
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The default is built once on the first read and reused after that, so every
                // caller gets the same reference; its FirstLetters is an empty string, not null.
                if (defaultValue == null)
                {
                    defaultValue = new SortFilterOptions(SortMode.None, FilterMode.None, string.Empty);
                }

                return defaultValue;
            }
        }
    }
}
