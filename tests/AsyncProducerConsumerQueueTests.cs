/*
 * Checks AsyncProducerConsumerQueue from the outside. Items passed to Produce reach the consumer
 * delegate in order, on a background thread other than the producer's. With squashing on, a busy
 * consumer skips to the newest pending item, an exception from the consumer does not stop later
 * items, and a null consumer is refused. Every wait is bounded by Timeout, so a hung queue fails
 * the test instead of blocking it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BraroTec.ProcessingService.TaskDefinitions.Utils;
using Xunit;

namespace TaskDefinitions.Tests
{
    public class AsyncProducerConsumerQueueTests
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        [Fact]
        public void ItemsReachTheConsumerInOrderOnABackgroundThread()
        {
            var consumed = new List<int>();
            Thread consumerThread = null;
            // Counts down once per consumed item; reaching zero means all five items were
            // delivered.
            using (var done = new CountdownEvent(5))
            {
                var queue = new AsyncProducerConsumerQueue<int>(item =>
                {
                    consumerThread = Thread.CurrentThread;
                    consumed.Add(item);
                    done.Signal();
                });
                for (var i = 1; i <= 5; i++)
                {
                    queue.Produce(i);
                }

                Assert.True(done.Wait(Timeout));
                Assert.Equal(new[] { 1, 2, 3, 4, 5 }, consumed);
                // The consumer runs on a background thread, not the test's own, so Produce does
                // not run the delegate inline.
                Assert.True(consumerThread.IsBackground);
                Assert.NotSame(Thread.CurrentThread, consumerThread);

                queue.Dispose();
                // After Dispose the consumer thread is expected to end, which Join confirms within
                // the timeout.
                Assert.True(consumerThread.Join(Timeout));
            }
        }

        [Fact]
        public void SquashingConsumesOnlyTheLastOfABurst()
        {
            var consumed = new List<int>();
            using (var started = new ManualResetEventSlim())
            using (var release = new ManualResetEventSlim())
            using (var lastConsumed = new ManualResetEventSlim())
            using (var queue = new AsyncProducerConsumerQueue<int>(item =>
            {
                consumed.Add(item);
                started.Set();
                release.Wait();
                if (item == 4)
                {
                    lastConsumed.Set();
                }
            }, squashActions: true))
            {
                queue.Produce(1);
                // Waiting until item 1 is inside the blocked consumer means 2, 3 and 4 are pending
                // together, so squashing has a burst to collapse. The expected consumption is 1,
                // then only 4.
                Assert.True(started.Wait(Timeout));
                queue.Produce(2);
                queue.Produce(3);
                queue.Produce(4);
                release.Set();

                Assert.True(lastConsumed.Wait(Timeout));
                Assert.Equal(new[] { 1, 4 }, consumed);
            }
        }

        [Fact]
        public void AThrowingConsumerDoesNotStopLaterItems()
        {
            using (var secondConsumed = new ManualResetEventSlim())
            using (var queue = new AsyncProducerConsumerQueue<int>(item =>
            {
                if (item == 1)
                {
                    throw new InvalidOperationException("fails");
                }

                secondConsumed.Set();
            }))
            {
                queue.Produce(1);
                queue.Produce(2);

                // Item 1 throws inside the consumer, yet item 2 still arrives.
                Assert.True(secondConsumed.Wait(Timeout));
            }
        }

        [Fact]
        public void NullConsumerIsRefused()
        {
            Assert.Throws<ArgumentNullException>(() => new AsyncProducerConsumerQueue<int>(null));
        }
    }
}
