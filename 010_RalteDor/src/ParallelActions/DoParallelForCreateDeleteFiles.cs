/*
 * Turns a list of checked file items into an array of cloud file records, filling it in parallel
 * and reporting progress on a WPF dispatcher. CreateDeleteFilesCollection stores one ObjectState
 * and gives that same instance to every Parallel.ForEach worker as its local state. Each
 * DoActionCallback call bumps the shared counter, posts a progress update and adds a record to the
 * shared bag. After the loop, the bag is copied into the returned array, whose order need not
 * match the input.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using DirectoryTreeInterfaces.Interfaces;
using RalteDor.ProgressBar;
using RalvaFen.CheckedDataModel;
using StorageTools.CloudData;

namespace RalteDor.ParallelActions
{
    public class DoParallelForCreateDeleteFiles
    {
        /// <summary>
        /// All workers share this one instance, so its counter is updated with Interlocked and its
        /// records go into a thread-safe bag.
        /// </summary>
        class ObjectState
        {
            public ObjectState()
            {
                ConcurrentBag = new ConcurrentBag<GetFileCloudItem>();
            }
            public object ObjectStateName1;
            public object ObjectStateName2;
            public Dispatcher Dispatcher;
            public readonly ConcurrentBag<GetFileCloudItem> ConcurrentBag;
            public int FileCounter;
            public int TotalCount;
            /// <summary>
            /// The progress service the calling window has started.
            /// </summary>
            internal ProgressBarService _progressBar;

            public void UpdateProgressBar()
            {
                Interlocked.Add(ref FileCounter, 1);
                // Queued without waiting, so a worker never blocks on the UI; the callback runs on
                // the thread that called CreateDeleteFilesCollection.
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<ObjectState>(UpdateProgressBarCallback), this );
            }

            private void UpdateProgressBarCallback(ObjectState obj)
            {
                if (obj == null)
                    return;

                // Read when the queued callback runs, so the text may show a later count than the
                // one that queued it.
                var counter = obj.FileCounter;

                var total = obj.TotalCount;

                // Integer percent: 3 of 8 files gives 300/8 = 37, and an empty list reports 100.
                var pctComplete = total > 0 ? counter*100/total : 100;

                if (obj._progressBar == null) return;

                if (obj._progressBar.ProgressBarWindow == null) return;

                obj._progressBar.ProgressBarWindow.HeaderText  = "Creating the delete collection...";

                obj._progressBar.ProgressBarWindow.ProgressBar1_MainDescription =
                                string.Format("Iterating file: {0} of {1}.", counter, total);

                obj._progressBar.ProgressBarWindow.ProgressBar1_DetailData =
                                string.Format("Completed {0} %", pctComplete);
            }
        }

        private ObjectState _objectState ;

        public GetFileCloudItem[] CreateDeleteFilesCollection(List<IFileCheckedItem<IFileItem>> fileCheckedItems, ProgressBarService progressBarService, object paramName1 = null, object paramName2 = null)
        {
            _objectState = new ObjectState
            {
                _progressBar = progressBarService,
                FileCounter = 0,
                TotalCount = fileCheckedItems.Count,
                ObjectStateName1 = paramName1,
                ObjectStateName2 = paramName2,
                Dispatcher = Dispatcher.CurrentDispatcher
            };

            // The local-init lambda returns the same field instance for every worker instead of
            // fresh state, so all partitions write into one bag.
            ParallelLoopResult loopResult = Parallel.ForEach(
                fileCheckedItems as IEnumerable<IFileCheckedItem<IFileItem>>,
                () => _objectState, DoActionCallback, DoLocalFinalCallback);

            // Taken after Parallel.ForEach has returned, when no worker is still adding to the
            // bag.
            var array = new GetFileCloudItem[_objectState.ConcurrentBag.Count];

            _objectState.ConcurrentBag.CopyTo(array, 0);

            return array;
        }

        /// <summary>
        /// This runs once per worker task when its partition ends; progress is counted per file in
        /// DoActionCallback.
        /// </summary>
        private static void DoLocalFinalCallback(ObjectState objectState)
        {
        }

        private static ObjectState DoActionCallback(IFileCheckedItem<IFileItem> iterationItem, ParallelLoopState parallelLoopState, ObjectState objectState)
        {
            // Counted before the null checks, so skipped items still advance the progress.
            objectState.UpdateProgressBar();

            if (iterationItem == null)
            {
                return objectState;
            }

            var iterationItemOriginalItem = iterationItem.OriginalItem;

            if (iterationItemOriginalItem == null)
            {
                return objectState;
            }

            objectState.ConcurrentBag.Add(new GetFileCloudItem
            {
                Key = iterationItemOriginalItem.CloudKey,
                Name = iterationItemOriginalItem.FileName,
                DirectoryName = iterationItemOriginalItem.DirectoryName,
                FileSize = iterationItemOriginalItem.FileSize,
                FullName = iterationItemOriginalItem.FullPathName,
            });

            return objectState;
        }
    }
}
