using System;
using System.Threading.Tasks;

namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// A Mutex-like class that allows you to await the aquisition of the lock
    /// 
    /// E.g.     using (await mutex.AquireMutexAsync())
    /// </summary>
    public sealed class AwaitableMutex
    {
        /// <summary>
        /// Initial and maximum count are both one, so only one holder at a time; a Release while
        /// the lock is free throws SemaphoreFullException.
        /// </summary>
        private readonly System.Threading.SemaphoreSlim semaphore = new System.Threading.SemaphoreSlim(1, 1);

        private struct Releaser : IDisposable
        {
            private readonly AwaitableMutex mutex;
            public Releaser(AwaitableMutex mutex) { this.mutex = mutex; }
            public void Dispose() { this.mutex.semaphore.Release(); }
        }

        public async Task<IDisposable> AquireMutexAsync()
        {
            await this.semaphore.WaitAsync();
            return new Releaser(this);
        }

    }
}
