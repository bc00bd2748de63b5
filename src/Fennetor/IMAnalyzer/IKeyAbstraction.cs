/*
 * Common view of the key nodes in the messenger tree, both profiles and messenger designations.
 * Each node reports which messenger it belongs to, which of the two kinds it is, a Guid identity
 * and an icon name. Code that walks the tree can branch on KeyAbstractionType and MessengerType
 * without knowing the node's concrete class. The Guid is the same key type that SortFilterManager
 * uses for its per-node options.
 */
namespace Fennetor.IMAnalyzer
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Interface for Profile and MessengerDesignation objects, inheriting from SmilerTreeNode.
    /// </summary>
    internal interface IKeyAbstraction
    {
        /// <summary>
        /// Gets type of messenger with which the instance is associated.
        /// </summary>
        MessengerType MessengerType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// Gets type of key abstraction (profile or messenger designation).
        /// </summary>
        KeyAbstractionType KeyAbstractionType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// Gets unique guid of key abstraction.
        /// </summary>
        Guid Guid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// Gets icon name.
        /// </summary>
        string IconName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }
    }
}
