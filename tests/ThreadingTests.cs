using System.Threading;
using TALBERO.Threading;
using Xunit;

namespace Tests
{
    public class ThreadingTests
    {
        // The progress window's confirmed force stop: a sleeping task ends and its report says so.
        [Fact]
        public void AbortTaskStopsASleepingTask()
        {
            ThreadProcessor processor = new ThreadProcessor();
            processor.SafeExecute(() => { Thread.Sleep(Timeout.Infinite); return true; }, null, "sleeper", null, null);
            processor.AbortTask();
            Assert.True(processor.Thread.Join(10000));
            Assert.Contains(ThreadingResources.TaskWasAborted, processor.GetReport(false));
        }
    }
}
