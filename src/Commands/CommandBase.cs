using System;
using System.Windows.Input;

namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Provides a strong abstraction for executing a command with the specified parameter
    /// </summary>
    public abstract class CommandBase<TExecuteDelegate, TCommandParameter> : ICommand
    {
        /// <summary>
        /// Initializes a new instance of the CommandBase class.
        /// </summary>
        /// <param name="executeDelegate">Specifies the action to invoke when the command is executed</param>
        public CommandBase(TExecuteDelegate executeDelegate, Func<TCommandParameter, Boolean> canExecute)
        {
            // Both delegates are required, so CanExecute and Execute never have to check for null.
            if (executeDelegate == null)
                throw new ArgumentNullException("executeDelegate");

            this.executeDelegate = executeDelegate;

            if (canExecute == null)
                throw new ArgumentNullException("canExecute");

            this.canExecute = canExecute;
        }

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Raises the CanExecuteChanged EventHandler.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            // Raised synchronously with this command as sender and no data, prompting listeners to
            // query CanExecute again.
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Indicates whether the Execution action will execution given the CanExecute boolean passed into the constructor
        /// </summary>
        /// <param name="parameter">Parameter can typically be null</param>
        /// <returns>True if the command will execute</returns>
        public virtual Boolean CanExecute(Object parameter)
        {
            // The cast throws when the parameter is not a TCommandParameter; a null parameter also
            // throws when TCommandParameter is a non-nullable value type.
            return this.canExecute((TCommandParameter)parameter);
        }

        /// <summary>
        /// Execution of the command
        /// </summary>
        /// <param name="parameter">Parameter can typically be null</param>
        public void Execute(Object parameter)
        {
            // Execute goes through the virtual CanExecute, so overriding it also gates execution;
            // when it returns false the call silently does nothing.
            if (CanExecute(parameter))
            {
                ExecuteInternal(executeDelegate, (TCommandParameter)parameter);
            }
        }

        /// <summary>
        /// Subclasses decide how the stored delegate is invoked with the typed parameter.
        /// </summary>
        protected abstract void ExecuteInternal(TExecuteDelegate executeDelegate, TCommandParameter parameter);

        private Func<TCommandParameter, Boolean> canExecute;
        private TExecuteDelegate executeDelegate;
    }
}
