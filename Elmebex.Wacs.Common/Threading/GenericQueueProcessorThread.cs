/*
 * Runs one background worker that takes items from a blocking queue and passes each to the given
 * action, one at a time. Items may be added before StartThread and wait in the queue until the
 * thread runs. Dispose stops further additions and waits for the worker to finish what is already
 * queued.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Elmebex.Wacs.Common.Threading
{
    /// <summary>
    /// One worker thread that hands each queued item to the action, in the order they were added.
    /// </summary>
    public class GenericQueueProcessorThread<T> : IDisposable
    {
        private readonly Action<T> _action;
        private readonly BlockingCollection<T> _queue = new BlockingCollection<T>();
        private readonly Thread _thread;

        public GenericQueueProcessorThread(Action<T> action, string threadName)
        {
            _action = action;
            // A background thread does not keep the process alive on exit.
            _thread = new Thread(Run) { Name = threadName, IsBackground = true };
        }

        public void StartThread()
        {
            _thread.Start();
        }

        public void AddToQueueForProcessing(T item)
        {
            // Items offered after Dispose are dropped without notice.
            if (!_queue.IsAddingCompleted) _queue.Add(item);
        }

        private void Run()
        {
            // Blocks while the queue is empty, and ends once adding is complete and the queue has
            // drained.
            foreach (var item in _queue.GetConsumingEnumerable())
            {
                try
                {
                    _action(item);
                }
                catch (Exception ex)
                {
                    // An exception from the action is written to the console, and the loop goes on
                    // with the next item.
                    Console.WriteLine("{0}: {1}", _thread.Name, ex);
                }
            }
        }

        public void Dispose()
        {
            _queue.CompleteAdding();
            // If StartThread was never called, the thread is not alive, so Dispose returns without
            // processing the queued items.
            if (_thread.IsAlive) _thread.Join();
        }
    }
}
