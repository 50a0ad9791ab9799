using System;
using System.Threading.Tasks;

namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Extensions methods for EventHandlers.  Basically this allows for event raising in async methods.
    /// Eg.  await eventName.RaiseIfNotNullAndProcessDeferralsAsync(this, args);
    /// </summary>
    public static class EventHandlerExtensions
    {
        /// <summary>
        /// Raises the event if there are subscribers
        /// </summary>
        /// <param name="handler"></param>
        /// <param name="sender"></param>
        public static void RaiseIfNotNull(
            this EventHandler handler,
            object sender)
        {
            if (handler != null)
            {
                handler(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the event if there are subscribers
        /// </summary>
        /// <typeparam name="TEventArgs"></typeparam>
        /// <param name="handler"></param>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public static void RaiseIfNotNull<TEventArgs>(
            this EventHandler<TEventArgs> handler,
            object sender,
            TEventArgs args)
        {
            // The handler is a local copy of the delegate, so an unsubscribe on another thread
            // between check and call cannot make it null.
            if (handler != null)
            {
                handler(sender, args);
            }
        }

        /// <summary>
        /// Raises the eventhandler only if there is a subscriber, and then awaits any deferrals that have be taken out
        /// before returning.
        /// </summary>
        public static async Task RaiseIfNotNullAndProcessDeferralsAsync<TEventArgs>(
            this EventHandler<TEventArgs> handler,
            object sender,
            TEventArgs args)
            where TEventArgs : DeferrableEventArgs
        {
            // With no subscribers, the task completes without waiting.
            if (handler != null)
            {
                // All subscribers run synchronously first, so deferrals taken before each handler
                // returns are awaited. WhenAll copies the list when called, so a deferral taken
                // later, after an await inside a handler, is not awaited.
                handler(sender, args);
                await args.WhenAllDeferralsComplete();
            }
        }

    }
}
