/*
 * Single coordinator that keeps a first-in, first-out queue of tasks, tracks the task that is
 * running and passes each task's progress and completion events on through its own Progress and
 * TaskCompleted events. The two private handler delegates are the relays to attach to a child
 * task, so clients subscribe once and hear from whichever task runs. The static AutoResetEvent
 * belongs to the type, not to an instance, and marks the end of a task.
 */
namespace Fennetor.IMAnalyzer
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Threading;

    /// <summary>
    /// Task manager singleton.
    /// </summary>
    internal class TaskManager : IObservableProgress
    {
        /// <summary>
        /// Queue of tasks, waiting servicing.
        /// </summary>
        private Queue<ITask> registeredTasks;

        /// <summary>
        /// Singletone pattern.
        /// </summary>
        private static TaskManager instance;

        /// <summary>
        /// End of task event flag.
        /// </summary>
        private static AutoResetEvent taskIsExecuting;

        /// <summary>
        /// Current executionig task.
        /// </summary>
        private ITask executingTask;

        /// <summary>
        /// Event invoked when progress was made.
        /// </summary>
        public event OnProgress Progress;

        /// <summary>
        /// Event invoked when task completed.
        /// </summary>
        public event OnTaskCompleted TaskCompleted;

        /// <summary>
        /// Handler for delegating event from child tasks to clients.
        /// </summary>
        private OnProgress TaskProgressHandler;

        /// <summary>
        /// Handler for delegating event from child tasks to clients.
        /// </summary>
        private OnTaskCompleted TaskCompletedHandler;

        /// <summary>
        /// Gets instance of messengers task manager.
        /// </summary>
        public static TaskManager Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Created on the first read and reused after that, so every caller shares one
                // queue, one running task and one set of events.
                if (instance == null)
                {
                    instance = new TaskManager();
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets current executing task, null when none runs.
        /// </summary>
        public ITask ExecutingTask
        {
            get { return executingTask; }
        }

        /// <summary>
        /// Initializes a new instance of the TaskManager class.
        /// </summary>
        private TaskManager()
        {
            registeredTasks = new Queue<ITask>();
            taskIsExecuting = new AutoResetEvent(true);
            TaskProgressHandler = delegate(string operationName, int percents)
            {
                if (Progress != null)
                {
                    Progress(operationName, percents);
                }
            };
            TaskCompletedHandler = delegate
            {
                if (TaskCompleted != null)
                {
                    TaskCompleted();
                }
            };
        }

        /// <summary>
        /// Puts task into the queue; it runs on a worker thread after the tasks queued before it.
        /// </summary>
        /// <param name="task">Task to run.</param>
        public void RegisterTask(ITask task)
        {
            lock (registeredTasks)
            {
                registeredTasks.Enqueue(task);
            }

            Thread worker = new Thread(RunNextTask);
            worker.IsBackground = true;
            worker.Start();
        }

        /// <summary>
        /// Waits for the end of the executing task, then runs the next one of the queue.
        /// </summary>
        private void RunNextTask()
        {
            taskIsExecuting.WaitOne();

            try
            {
                lock (registeredTasks)
                {
                    executingTask = registeredTasks.Dequeue();
                }

                executingTask.Progress += TaskProgressHandler;
                executingTask.TaskCompleted += TaskCompletedHandler;
                executingTask.Run();
                executingTask.Progress -= TaskProgressHandler;
                executingTask.TaskCompleted -= TaskCompletedHandler;
            }
            finally
            {
                executingTask = null;
                taskIsExecuting.Set();
            }
        }
    }
}
