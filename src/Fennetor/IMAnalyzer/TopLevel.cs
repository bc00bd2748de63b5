/*
 * Tree node for a messenger at the top of the profile tree. It always reports itself as a
 * messenger designation with a shared icon, and it maps its TopLevelType onto the MessengerType
 * that the rest of the program branches on.
 */
namespace Fennetor.IMAnalyzer
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Tree node which represents messenger.
    /// </summary>
    internal sealed class TopLevel : KeyAbstraction
    {
        /// <summary>
        /// If root node refers to second-level one.
        /// </summary>
        private TopLevelType topLevelType;

        /// <summary>
        /// Initializes a new instance of the TopLevel class.
        /// </summary>
        /// <param name="topLevelType">What the root node holds.</param>
        public TopLevel(TopLevelType topLevelType)
        {
            this.topLevelType = topLevelType;
        }

        /// <summary>
        /// Gets icon name.
        /// </summary>
        public override string IconName
        {
            // Every messenger node uses the same icon key, whatever its type.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "MainLevelIcon"; }
        }

        /// <summary>
        /// Gets a value indicating whether root node refers to second-level one.
        /// </summary>
        public TopLevelType TopLevelType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return topLevelType;
            }
        }

        /// <summary>
        /// Gets type of messenger element represents.
        /// </summary>
        public override MessengerType MessengerType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Only Skype and MySpace get their own messenger type; every other TopLevelType
                // value falls through to the generic IM type.
                if (topLevelType == TopLevelType.Skype)
                {
                    return MessengerType.Skype;
                }
                else if (topLevelType == TopLevelType.MySpace)
                {
                    return MessengerType.MySpace;
                }

                return MessengerType.IM;
            }
        }

        /// <summary>
        /// Gets type of tree element as key abstraction.
        /// </summary>
        public override KeyAbstractionType KeyAbstractionType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return KeyAbstractionType.MessengerDesignation; }
        }
    }
}
