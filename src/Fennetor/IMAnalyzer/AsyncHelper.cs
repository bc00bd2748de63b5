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

        /// <summary>
        /// Initializes a new instance of the AsyncHelper class.
        /// </summary>
        /// <param name="target">Control on whose thread the method runs.</param>
        /// <param name="method">Method to invoke.</param>
        /// <param name="parameters">Parameters of method to invoke.</param>
        public AsyncHelper(ISynchronizeInvoke target, Delegate method, params object[] parameters)
        {
            this.target = target;
            this.method = method;
            this.parameters = parameters;
        }

        /// <summary>
        /// Invokes the method on the target's thread: at once when called there, else queued to it.
        /// </summary>
        public void Invoke()
        {
            if (target.InvokeRequired)
            {
                target.BeginInvoke(method, parameters);
            }
            else
            {
                method.DynamicInvoke(parameters);
            }
        }
    }
}
