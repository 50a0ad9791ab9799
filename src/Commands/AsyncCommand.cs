using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Class to wrap an async method into a Command
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class AsyncCommand<T> : AsyncCommandBase<Func<T, Task>, T>
    {
        /// <summary>
        /// With no predicate given, every parameter is accepted.
        /// </summary>
        public AsyncCommand(Func<T, Task> executeDelegate)
            : this(executeDelegate, o => true)
        {
        }

        public AsyncCommand(Func<T, Task> executeDelegate, Func<T, bool> canExecute)
            : base(executeDelegate, canExecute)
        {
        }

        /// <summary>
        /// The delegate's task is returned as is, so any fault or cancellation stays in that task.
        /// </summary>
        protected override Task ExecuteLongRunningAsync(Func<T, Task> executeDelegate, T parameter)
        {
            return executeDelegate(parameter);
        }
    }

    /// <summary>
    /// Class to wrap an async method into a Command
    /// </summary>
    [ComVisible(false)]
    public class AsyncCommand : AsyncCommand<object>
    {
        /// <summary>
        /// A parameterless delegate cannot see the command parameter, so it goes unused.
        /// </summary>
        public AsyncCommand(Func<Task> executeDelegate)
            : base(executeDelegate.WrapOrNull())
        {
        }

        public AsyncCommand(Func<Task> executeDelegate, Func<bool> canExecute)
            : base(executeDelegate.WrapOrNull(), canExecute.WrapOrNull())
        {
        }
    }
}
