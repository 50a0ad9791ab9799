/*
 * Lets event handlers hold back the raiser until their async work is done. Each GetDeferral call
 * adds one pending task to a list, and WhenAllDeferralsComplete returns a task that finishes once
 * every deferral handed out has been completed.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// A base class to have a deferrable EventArgs
    /// </summary>
    public class DeferrableEventArgs : System.EventArgs
    {
        private sealed class EventDeferral : IDeferral
        {
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();

            public Task Task
            {
                get { return this.tcs.Task; }
            }

            public void Complete()
            {
                // SetResult throws if Complete is called twice on the same deferral.
                this.tcs.SetResult(true);
            }
        }

        List<Task> deferralTasks = new List<Task>();

        public IDeferral GetDeferral()
        {
            var deferral = new EventDeferral();
            deferralTasks.Add(deferral.Task);
            return deferral;
        }

        internal Task WhenAllDeferralsComplete()
        {
            return Task.WhenAll(this.deferralTasks);
        }
    }
}
