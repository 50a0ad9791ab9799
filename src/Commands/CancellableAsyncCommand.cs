/*
 * Wraps an async delegate that takes a parameter and a CancellationToken as a command, and exposes
 * a second command that cancels the run in progress. Each run creates a fresh token source and
 * stores it in a field so Cancel can reach it. The field is cleared when the delegate's task
 * finishes or throws, and CancelCommand is enabled only while the field is set. The non-generic
 * subclass adapts parameterless delegates through WrapOrNull.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Class to wrap an async method into a Command that allows cancellation of a long running method
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CancellableAsyncCommand<T> : AsyncCommandBase<Func<T, CancellationToken, Task>, T>
    {
        CancellationTokenSource cancellationSource;

        public CancellableAsyncCommand(Func<T, CancellationToken, Task> executeDelegate)
            : this(executeDelegate, o => true)
        {
        }

        public CancellableAsyncCommand(Func<T, CancellationToken, Task> executeDelegate, Func<T, bool> canExecute)
            : base(executeDelegate, canExecute)
        {
            // The predicate reads the field, so CancelCommand's enabled state follows whether a
            // run is in progress.
            this.CancelCommand = new Command(() => this.Cancel(), () => this.cancellationSource != null);
        }

        public Command CancelCommand
        {
            get;
            private set;
        }

        public void Cancel()
        {
            if (this.cancellationSource != null)
                this.cancellationSource.Cancel();
        }

        protected override async Task ExecuteLongRunningAsync(Func<T, CancellationToken, Task> executeDelegate, T parameter)
        {
            this.cancellationSource = new CancellationTokenSource();
            // Raised after the source is stored, so the refreshed predicate sees it and enables
            // CancelCommand.
            this.CancelCommand.RaiseCanExecuteChanged();
            try
            {
                await executeDelegate(parameter, this.cancellationSource.Token);
            }
            finally
            {
                // Runs on success, fault or cancellation, so Cancel becomes a no-op and
                // CancelCommand is disabled again.
                this.cancellationSource = null;
                this.CancelCommand.RaiseCanExecuteChanged();
            }
        }
    }

    /// <summary>
    /// Class to wrap an async method into a Command that allows cancellation of a long running method
    /// </summary>
    [ComVisible(false)]
    public class CancellableAsyncCommand : CancellableAsyncCommand<object>
    {
        public CancellableAsyncCommand(Func<CancellationToken, Task> executeDelegate)
            : base(executeDelegate.WrapOrNull())
        {
        }

        public CancellableAsyncCommand(Func<CancellationToken, Task> executeDelegate, Func<bool> canExecute)
            : base(executeDelegate.WrapOrNull(), canExecute.WrapOrNull())
        {
        }
    }
}
