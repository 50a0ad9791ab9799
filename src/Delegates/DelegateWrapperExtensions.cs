using System;

namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Contains a number of methods that can either use an action or
    /// function directly or if null, use a future argument which will be used instead.
    /// </summary>
    internal static class DelegateWrapperExtensions
    {
        /// <summary>
        /// Wraps the specified action argument into an Action&lt;object&gt; or generates a new delegate from a passed in action allowing
        /// the invocation of it without an argument into the Action&lt;object&gt; delegate.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <returns>Action&lt;System.Object&gt;.</returns>
        internal static Action<object> WrapOrNull(this Action action)
        {
            // A null action yields null rather than a no-op wrapper, so callers can still tell
            // that nothing was supplied.
            if (action != null)
            {
                // The object argument is ignored, which lets a parameterless action fill an
                // Action<object> slot.
                return (object o) => action();
            }

            return null;
        }

        /// <summary>
        /// Wraps the specified func argument into a Func&lt;object, T&gt; or generates a new delegate from a passed in function allowing
        /// the invocation of it without an argument into the Func&lt;object, T&gt; delegate.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="func">The func.</param>
        /// <returns>Func&lt;object, T&gt;.</returns>
        internal static Func<object, T> WrapOrNull<T>(this Func<T> func)
        {
            if (func != null)
            {
                // The object argument is discarded and func runs again on every call, so its
                // result is never cached.
                return (object o) => func();
            }
            return null;
        }

        /// <summary>
        /// Wraps the specified func argument into a Func&lt;object, T, U&gt; or generates a new delegate from a passed in function allowing
        /// the invocation of it without an argument into the Func&lt;object, T, U&gt; delegate.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="U"></typeparam>
        /// <param name="func">The func.</param>
        /// <returns>Func&lt;object, T, U&gt;.</returns>
        internal static Func<object, T, U> WrapOrNull<T, U>(this Func<T, U> func)
        {
            if (func != null)
            {
                // Only the first argument is dropped; wrapped(anything, 5) calls func(5).
                return (object o, T t) => func(t);
            }
            return null;
        }
    }
}
