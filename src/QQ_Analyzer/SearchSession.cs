/*
 * Search session that sits among key abstractions with the "search" icon. It records its options,
 * its start time, the areas to search in, and the profiles where messages were found.
 */
using System;
using System.Collections.Generic;

namespace QQ_Analyzer
{
    internal sealed class SearchSession : KeyAbstraction
    {
        public readonly SearchOptions SearchOptions;

        public readonly DateTime StartedAt;

        private List<Profile> profilesWithFoundMessages;

        /// <summary>
        /// The setter swaps the list itself, so a caller still holding the old list won't see later
        /// additions.
        /// </summary>
        public List<Profile> ProfilesWithFoundMessages
        {
            get { return this.profilesWithFoundMessages; }
            set { this.profilesWithFoundMessages = value; }
        }

        private IEnumerable<KeyAbstraction> keyAbstractionsToSearchIn;

        public SearchSession(SearchOptions searchOptions, IEnumerable<KeyAbstraction> keyAbstractionsToSearchIn)
        {
            this.SearchOptions = searchOptions;
            this.StartedAt = DateTime.Now;
            this.keyAbstractionsToSearchIn = keyAbstractionsToSearchIn;
            this.profilesWithFoundMessages = new List<Profile>();
        }

        public override string IconName
        {
            get
            {
                return "search";
            }
        }

        public override MessengerType MessengerType
        {
            get { return MessengerType.IM; }
        }

        /// <summary>
        /// A session holds profiles, as a messenger does.
        /// </summary>
        public override KeyAbstractionType KeyAbstractionType
        {
            get { return KeyAbstractionType.Messenger; }
        }

        public IEnumerable<KeyAbstraction> KeyAbstractionsToSearchIn
        {
            get
            {
                return keyAbstractionsToSearchIn;
            }
        }
    }
}
