namespace Fennetor.IMAnalyzer
{
    /// <summary>
    /// Types of saving.
    /// </summary>
    public enum HistoryGenerationType
    {
        /// <summary>
        /// Save all messeges in the one file with the one history html file.
        /// </summary>
        SingleFile = 0,

        /// <summary>
        /// Save all messages in separate file.
        /// </summary>
        SeparateFiles = 1
    }
}
