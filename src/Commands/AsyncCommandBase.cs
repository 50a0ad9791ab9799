using System;
using System.Threading.Tasks;

namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Provides asynchronous command execution with automatic CanExecuteChanged notification.
    /// </summary>
    public abstract class AsyncCommandBase<TExecuteDelegate, TCommandParameter> : CommandBase<TExecuteDelegate, TCommandParameter>
    {
        /// <summary>
        /// Initializes a new instance of the AsyncCommandBase class.
        /// </summary>
        public AsyncCommandBase(TExecuteDelegate executeDelegate, Func<TCommandParameter, Boolean> canExecute)
            : base(executeDelegate, canExecute)
        {
            this.IsRunning = false;
        }

        /// <summary>
        /// Indicates whether the delegate is currently executing
        /// </summary>
        protected Boolean IsRunning { get; private set; }

        /// <summary>
        /// Executes the command in an asynchronous manner
        /// </summary>
        /// <param name="executeDelegate">The long running delegate to execute</param>
        /// <param name="parameter">The parameter to be used during execution</param>
        protected sealed override async void ExecuteInternal(TExecuteDelegate executeDelegate, TCommandParameter parameter)
        {
            // While the delegate runs, CanExecute returns false, so the UI cannot start the
            // command again. Raising the event here makes bound controls disable at once.
            this.IsRunning = true;
            this.RaiseCanExecuteChanged();

            // ExecuteInternal is async void, so nothing can await it or observe its exceptions.
            // Every failure is therefore caught and logged here instead of reaching the caller.
            try
            {
                await ExecuteLongRunningAsync(executeDelegate, parameter);
            }
            catch (OperationCanceledException)
            {
                this.LogWarning("A task was canceled during execution of the command, but not handled in the delegate");
            }
            catch (Exception ex)
            {
                this.LogError(String.Format("An unhandled exception occured during execution of the command. Exception was: {0}", ex.ToString()));
            }
            finally
            {
                // This runs after success, cancellation or failure alike, so the command always
                // becomes executable again.
                this.IsRunning = false;
                this.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Abstract method for executing the command asynchronously
        /// </summary>
        /// <param name="executeDelegate">The long running delegate to execute</param>
        /// <param name="parameter">The parameter to be used during execution</param>
        /// <returns></returns>
        protected abstract Task ExecuteLongRunningAsync(TExecuteDelegate executeDelegate, TCommandParameter parameter);

        /// <summary>
        /// Determines whether the command is still executing
        /// </summary>
        public override Boolean CanExecute(Object parameter)
        {
            // Both conditions must hold: not already running and allowed by the supplied
            // predicate.
            return !this.IsRunning && base.CanExecute(parameter);
        }
    }
}
