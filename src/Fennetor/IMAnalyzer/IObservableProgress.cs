namespace Fennetor.IMAnalyzer
{
    /// <summary>
    /// Interface to set up handler-notificator.
    /// </summary>
    internal interface IObservableProgress
    {
        /// <summary>
        /// Event invoked when progress was made.
        /// </summary>
        event OnProgress Progress;

        /// <summary>
        /// Event invoked when task finished its work.
        /// </summary>
        event OnTaskCompleted TaskCompleted;
    }
}
