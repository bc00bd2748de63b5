/*
 * Base of the key nodes of the messenger tree: messenger designations, profiles, contacts and
 * search sessions. Each instance gets its own Guid when it is made.
 */
namespace Fennetor.IMAnalyzer
{
    using System;

    /// <summary>
    /// Key abstraction of the messenger tree.
    /// </summary>
    internal abstract class KeyAbstraction : IKeyAbstraction, IHasName
    {
        /// <summary>
        /// Unique guid of key abstraction.
        /// </summary>
        private readonly Guid guid = Guid.NewGuid();

        /// <summary>
        /// Gets unique guid of key abstraction.
        /// </summary>
        public Guid Guid
        {
            get { return guid; }
        }

        /// <summary>
        /// Gets icon name.
        /// </summary>
        public abstract string IconName { get; }

        /// <summary>
        /// Gets type of messenger with which the instance is associated.
        /// </summary>
        public abstract MessengerType MessengerType { get; }

        /// <summary>
        /// Gets type of key abstraction.
        /// </summary>
        public abstract KeyAbstractionType KeyAbstractionType { get; }
    }
}
