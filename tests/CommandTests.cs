/*
 * Tests the command types and the event helpers. Command and Command<T> run their action only when
 * their rule allows, and the asynchronous commands block re-entry while running and log failures.
 * RaiseIfNotNull and RaiseIfNotNullAndProcessDeferralsAsync raise events that may have no
 * subscribers. The tests of asynchronous commands clear the synchronization context first, so that
 * continuations are not posted to one.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Microsoft.Research.VisionTools.Toolkit.Tests
{
    public class CommandTests
    {
        [Fact]
        public void Command_RunsItsActionOnlyWhileItsRuleAllows()
        {
            var allowed = false;
            var runs = 0;
            var command = new Command(() => runs++, () => allowed);

            // The rule returns false for the first Execute, so it is skipped; the next two calls
            // run, giving 2.
            command.Execute(null);
            allowed = true;
            command.Execute(null);
            command.ExecuteIfNotNull(null);

            Assert.Equal(2, runs);
        }

        [Fact]
        public void CommandOfT_PassesItsParameterAndRaisesCanExecuteChanged()
        {
            string received = null;
            var command = new Command<string>(s => received = s, s => s != "no");
            var raised = 0;
            command.CanExecuteChanged += (s, e) => raised++;

            // The rule rejects "no", so only "yes" reaches the action. Neither Execute raises
            // CanExecuteChanged; only the explicit call does, hence 1.
            command.Execute("no");
            command.Execute("yes");
            command.RaiseCanExecuteChanged();
            ((Command)null).ExecuteIfNotNull(null);

            Assert.Equal("yes", received);
            Assert.Equal(1, raised);
            // EmptyCommand reports that it can execute, and DisabledEmptyCommand that it cannot.
            Assert.True(Command.EmptyCommand.CanExecute(null));
            Assert.False(Command.DisabledEmptyCommand.CanExecute(null));
        }

        [Fact]
        public void Command_RefusesANullDelegate()
        {
            // A null action, a null rule and a null task factory are each refused.
            Assert.Throws<ArgumentNullException>(() => new Command(null));
            Assert.Throws<ArgumentNullException>(() => new Command(() => { }, null));
            Assert.Throws<ArgumentNullException>(() => new AsyncCommand(null));
        }

        [Fact]
        public void AsyncCommand_CannotExecuteWhileItRuns()
        {
            // With no context, an await on the pending task can resume inline when SetResult
            // completes it, and the assertion right after SetResult depends on that.
            SynchronizationContext.SetSynchronizationContext(null);
            var work = new TaskCompletionSource<bool>();
            var command = new AsyncCommand(() => work.Task);

            command.Execute(null);
            // CanExecute is false while the factory's task is pending; completing the task
            // re-enables the command.
            Assert.False(command.CanExecute(null));

            work.SetResult(true);
            Assert.True(command.CanExecute(null));
        }

        [Fact]
        public void AsyncCommand_LogsAnExceptionAsErrorAndACancellationAsWarning()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            var log = RecordingLogger.Install();

            // The exception comes after Task.Yield, so it surfaces only after Execute returns; the
            // second command returns a task that is already cancelled.
            new AsyncCommand<int>(async i => { await Task.Yield(); throw new InvalidOperationException("broken"); }).Execute(1);
            new AsyncCommand(() => Task.FromCanceled(new CancellationToken(true))).Execute(null);
            // Waits up to five seconds for both entries, since the first failure is logged from a
            // thread-pool continuation.
            SpinWait.SpinUntil(() => log.Entries.Count == 2, 5000);

            // A failure gives an Error entry carrying the exception's message; a cancellation
            // gives a Warning.
            Assert.Contains(log.Entries, e => e.Level == LogLevel.Error && e.Message.Contains("broken"));
            Assert.Contains(log.Entries, e => e.Level == LogLevel.Warning);
        }

        [Fact]
        public void CancellableAsyncCommand_CancelCommandCancelsOnlyWhileItRuns()
        {
            SynchronizationContext.SetSynchronizationContext(null);
            var log = RecordingLogger.Install();
            var token = CancellationToken.None;
            // The work keeps its token and completes only when it is cancelled through that token.
            var command = new CancellableAsyncCommand(ct =>
            {
                token = ct;
                var work = new TaskCompletionSource<bool>();
                ct.Register(() => work.TrySetCanceled(ct));
                return work.Task;
            });
            // Cancel is disabled until the command is running.
            Assert.False(command.CancelCommand.CanExecute(null));

            command.Execute(null);
            Assert.True(command.CancelCommand.CanExecute(null));

            // Cancelling runs the registered callback, which cancels the pending task. The command
            // then ends, so Cancel is disabled again, the command can run again, and the
            // cancellation is logged once as a Warning.
            command.CancelCommand.Execute(null);
            Assert.True(token.IsCancellationRequested);
            Assert.False(command.CancelCommand.CanExecute(null));
            Assert.True(command.CanExecute(null));
            Assert.Equal(LogLevel.Warning, Assert.Single(log.Entries).Level);
        }

        [Fact]
        public void RaiseIfNotNull_CallsTheSubscribersAndIgnoresNone()
        {
            // Raising a null handler of either shape does nothing and does not throw.
            EventHandler none = null;
            none.RaiseIfNotNull(this);
            EventHandler<EventArgs> noneOfT = null;
            noneOfT.RaiseIfNotNull(this, EventArgs.Empty);

            object sender = null;
            EventHandler handler = (s, e) => sender = s;
            // A subscribed handler receives the sender that was passed in.
            handler.RaiseIfNotNull(this);

            Assert.Same(this, sender);
        }

        [Fact]
        public async Task RaiseAndProcessDeferrals_CompletesOnlyWhenEveryDeferralIsCompleted()
        {
            IDeferral first = null, second = null;
            EventHandler<DeferrableEventArgs> handler = (s, e) =>
            {
                // The handler takes two deferrals, so the raise completes only when both are
                // completed.
                first = e.GetDeferral();
                second = e.GetDeferral();
            };

            var raise = handler.RaiseIfNotNullAndProcessDeferralsAsync(this, new DeferrableEventArgs());
            first.Complete();
            // With only the first deferral completed, the returned task is still pending.
            Assert.False(raise.IsCompleted);

            second.Complete();
            await raise;
            // A null handler gives a task that completes.
            await ((EventHandler<DeferrableEventArgs>)null).RaiseIfNotNullAndProcessDeferralsAsync(this, new DeferrableEventArgs());
        }
    }
}
