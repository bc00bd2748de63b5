namespace Fennetor.IMAnalyzer
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Object container for using Invoke and BeginInvoke methods of Control class.
    /// </summary>
    internal sealed class AsyncHelper
    {
        /// <summary>
        /// Object that supports synchronous and asynchronous method invocation. It is Control, typically.
        /// </summary>
        private ISynchronizeInvoke target;

        /// <summary>
        /// Method to invoke.
        /// </summary>
        private Delegate method;

        /// <summary>
        /// Parameters of method to invoke.
        /// </summary>
        private object[] parameters;
    }
}
