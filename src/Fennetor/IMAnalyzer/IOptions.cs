namespace Fennetor.IMAnalyzer
{
    using System.Collections.Specialized;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Options object interface to make them all cool and fit together.
    /// </summary>
    internal interface IOptions
    {
        /// <summary>
        /// Serialize options into NVC.
        /// </summary>
        /// <returns>Generated NVC.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        NameValueCollection Serialize();

        /// <summary>
        /// Deserialize options from NVC.
        /// </summary>
        /// <param name="values">NVC to unpack.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void Deserialize(NameValueCollection values);
    }
}
