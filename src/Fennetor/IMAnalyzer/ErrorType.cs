namespace Fennetor.IMAnalyzer
{
    /// <summary>
    /// Error type.
    /// </summary>
    internal enum ErrorType
    {
        /// <summary>
        /// Recoverable error.
        /// </summary>
        Recoverable,

        /// <summary>
        /// Fatal error.
        /// </summary>
        Fatal
    }
}
