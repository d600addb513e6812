using System;
using System.Collections.Concurrent;
using System.Threading;

namespace BraroTec.ProcessingService.TaskDefinitions.Utils
{
    /// <inheritdoc />
    /// <summary>
    /// AsyncProducerConsumerQueue is a simple helper class which can be used to create a simple queue system.
    /// This class is thread safe. Producer method will queue a given action and then return immediately. Consumer action
    /// will process the queued actions or skip them in case squash actions flag is enabled.
    /// Once Dispose method is called, thread spawned for consuming will be terminated.
    /// </summary>
    /// <typeparam name="T">Type of task we want to queue</typeparam>
    public class AsyncProducerConsumerQueue<T> : IDisposable
    {
        private readonly Action<T> consumer;
        private readonly BlockingCollection<T> queue;
        private readonly CancellationTokenSource cancelationTokenSource;
        private readonly bool squashActions;
        private bool isDisposed;

        /// <summary>
        /// Initializes a new instance of the AsyncProducerConsumerQueue class
        /// </summary>
        /// <param name="consumer">This delegate will be called when there is an item in the queue for execution</param>
        /// <param name="squashActions">Specifies if the periodic consumer call should be omitted, in order to have only one fast execution at the end</param>
        public AsyncProducerConsumerQueue(Action<T> consumer, bool squashActions = false)
        {
            this.consumer = consumer ?? throw new ArgumentNullException(nameof(consumer));
            this.squashActions = squashActions;

            // ConcurrentQueue backing keeps items in FIFO order.
            queue = new BlockingCollection<T>(new ConcurrentQueue<T>());
            cancelationTokenSource = new CancellationTokenSource();
            // Background thread, so it does not keep the process alive if Dispose is never called.
            var consumeLoopThread = new Thread(() => ConsumeLoop(cancelationTokenSource.Token))
            {
                IsBackground = true
            };

            consumeLoopThread.Start();
        }

        /// <summary>
        /// Return immediately, execute passed action asynchronously
        /// </summary>
        public void Produce(T value)
        {
            // Throws once the queue has been disposed by the consume loop after cancellation.
            queue.Add(value);
        }

        /// <summary>
        /// Loop used to call consumer delegate
        /// </summary>
        private void ConsumeLoop(CancellationToken cancelationToken)
        {
            while (!cancelationToken.IsCancellationRequested)
            {
                try
                {
                    // Blocks until an item arrives or cancellation is requested, which throws
                    // OperationCanceledException and ends the loop.
                    var actionToExecute = queue.Take(cancelationToken);

                    // With squashing, an item is skipped whenever more are waiting, so only the
                    // last of a burst reaches the consumer.
                    if (!squashActions || queue.Count == 0)
                    {
                        // An exception from the consumer is caught below, so the loop goes on
                        // with the next item.
                        consumer(actionToExecute);
                    }
                }
                catch (Exception)
                {
                }
            }

            // The loop thread owns and disposes the token source and queue; Dispose only cancels,
            // so this cleanup happens asynchronously.
            cancelationTokenSource.Dispose();
            queue.Dispose();
        }

        /// <summary>
        /// Implementation of Dispose
        /// </summary>
        /// <param name="disposing">True on Dispose, false on finalizing</param>
        protected virtual void Dispose(bool disposing)
        {
            // Guards against cancelling twice; the loop may already have disposed the token
            // source.
            if (!isDisposed)
            {
                if (disposing)
                {
                    //Dispose managed resources
                    cancelationTokenSource.Cancel();
                }

                isDisposed = true;
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // Do not change this code. Put clean-up code in Dispose(bool disposing) method
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
