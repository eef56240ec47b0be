using System;
using System.Collections.Generic;
using System.Threading;
using Logging;
using Xunit;

namespace Tests.Logging
{
    public class WorkerTests
    {
        [Fact]
        public void CancelAfterTheWorkLeavesItsThreadAlone()
        {
            // The work finishes before the pool threads start, and a later cancel must not abort
            // any of them.
            var worker = new AbortableWorker();
            var done = new ManualResetEventSlim();
            worker.DoWork += (s, e) => { };
            worker.RunWorkerCompleted += (s, e) => done.Set();
            worker.RunWorkerAsync();
            Assert.True(done.Wait(5000));
            bool aborted = false, stop = false;
            var running = new CountdownEvent(4);
            var finished = new CountdownEvent(4);
            for (int i = 0; i < 4; i++)
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    try { running.Signal(); while (!stop) Thread.Sleep(10); }
                    catch (ThreadAbortException) { aborted = true; Thread.ResetAbort(); }
                    finally { finished.Signal(); }
                });
            Assert.True(running.Wait(5000));
            worker.CancelWork();
            // Gives any stray abort time to land before the threads are released.
            Thread.Sleep(100);
            stop = true;
            Assert.True(finished.Wait(5000));
            Assert.False(aborted);
        }

        [Fact]
        public void RandomIdsDoNotRepeat()
        {
            var ids = new HashSet<ulong>();
            // 2000 draws with no repeat; any collision fails the test.
            for (int i = 0; i < 2000; i++)
                Assert.True(ids.Add(RandomIds.NewRandomId64()));
        }
    }
}
