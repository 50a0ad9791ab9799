/*
 * Wraps a synchronous delegate as a command. The generic class passes the delegate and a
 * can-execute predicate to CommandBase, and ExecuteInternal runs the delegate with the parameter.
 * The non-generic class adapts parameterless delegates through WrapOrNull. When no predicate is
 * given, the command is always allowed to run.
 */
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Class to wrap an Action into a Command
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class Command<T> : CommandBase<Action<T>, T>
    {
        public Command(Action<T> executeDelegate)
            : this(executeDelegate, o => true)
        {
        }

        public Command(Action<T> executeDelegate, Func<T, bool> canExecute)
            : base(executeDelegate, canExecute)
        {
        }

        protected override void ExecuteInternal(Action<T> executeDelegate, T parameter)
        {
            executeDelegate(parameter);
        }
    }

    /// <summary>
    /// Class to wrap an Action into a Command
    /// </summary>
    [ComVisible(false)]
    public class Command : Command<object>
    {
        public static readonly Command EmptyCommand = new Command(() => { }, () => true);
        /// <summary>
        /// Shared instance whose predicate always returns false, for a command that should show as
        /// unavailable.
        /// </summary>
        public static readonly Command DisabledEmptyCommand = new Command(() => { }, () => false);

        public Command(Action executeDelegate)
            : base(executeDelegate.WrapOrNull())
        {
        }

        public Command(Action executeDelegate, Func<bool> canExecute)
            : base(executeDelegate.WrapOrNull(), canExecute.WrapOrNull())
        {
        }
    }
}
