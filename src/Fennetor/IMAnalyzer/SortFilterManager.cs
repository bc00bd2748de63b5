/*
 * Single, lazily created holder meant to keep the sort and filter options for each tree node,
 * keyed by the node's Guid.
 */
namespace Fennetor.IMAnalyzer
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Sort and filter contacts manager singletone.
    /// </summary>
    internal sealed class SortFilterManager
    {
        /// <summary>
        /// Singletone pattern.
        /// </summary>
        private static SortFilterManager instance;

        /// <summary>
        /// Dictionary of Guid - SortFilterOptions objects pairs.
        /// </summary>
        private Dictionary<Guid, SortFilterOptions> filtersApplied;

        /// <summary>
        /// Gets instance of SortFilterOptions.
        /// </summary>
        public static SortFilterManager Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The instance is created on the first read and the same object is returned after
                // that, so every caller shares one options dictionary.
                if (instance == null)
                {
                    instance = new SortFilterManager();
                }

                return instance;
            }
        }
    }
}
