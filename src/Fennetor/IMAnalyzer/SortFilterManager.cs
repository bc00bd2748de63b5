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

        /// <summary>
        /// Initializes a new instance of the SortFilterManager class.
        /// </summary>
        private SortFilterManager()
        {
            filtersApplied = new Dictionary<Guid, SortFilterOptions>();
        }

        /// <summary>
        /// Gets options of a node; the default ones if none were set.
        /// </summary>
        /// <param name="nodeGuid">Guid of the node.</param>
        /// <returns>Sort and filter options.</returns>
        public SortFilterOptions GetOptions(Guid nodeGuid)
        {
            SortFilterOptions options;

            return filtersApplied.TryGetValue(nodeGuid, out options) ? options : SortFilterOptions.Default;
        }

        /// <summary>
        /// Sets options of a node.
        /// </summary>
        /// <param name="nodeGuid">Guid of the node.</param>
        /// <param name="options">Sort and filter options.</param>
        public void SetOptions(Guid nodeGuid, SortFilterOptions options)
        {
            filtersApplied[nodeGuid] = options;
        }

        /// <summary>
        /// Sorts and filters contacts by the options of a node.
        /// </summary>
        /// <param name="nodeGuid">Guid of the node.</param>
        /// <param name="contacts">Contacts of the node.</param>
        /// <returns>Contacts to show, in order.</returns>
        public List<Contact> Apply(Guid nodeGuid, IEnumerable<Contact> contacts)
        {
            SortFilterOptions options = GetOptions(nodeGuid);
            List<Contact> result = new List<Contact>();

            foreach (Contact contact in contacts)
            {
                if (options.FilterMode == FilterMode.ByHistoryAbsense && contact.Messages.Count == 0)
                {
                    continue;
                }

                if (options.FilterMode == FilterMode.ByFirstLetters
                    && !StartsWith(contact.NickName, options.FirstLetters)
                    && !StartsWith(contact.FirstName, options.FirstLetters)
                    && !StartsWith(contact.LastName, options.FirstLetters)
                    && !StartsWith(contact.Uin, options.FirstLetters))
                {
                    continue;
                }

                result.Add(contact);
            }

            switch (options.SortMode)
            {
                case SortMode.ByUin:
                    result.Sort();
                    break;
                case SortMode.ByNick:
                    result.Sort((first, second) => string.Compare(first.NickName, second.NickName, StringComparison.OrdinalIgnoreCase));
                    break;
                case SortMode.ByLastName:
                    result.Sort((first, second) => string.Compare(first.LastName, second.LastName, StringComparison.OrdinalIgnoreCase));
                    break;
            }

            return result;
        }

        /// <summary>
        /// Tells whether a name starts with the letters, case aside.
        /// </summary>
        private static bool StartsWith(string name, string letters)
        {
            return name != null && name.StartsWith(letters, StringComparison.OrdinalIgnoreCase);
        }
    }
}
