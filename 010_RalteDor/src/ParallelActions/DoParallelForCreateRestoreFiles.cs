/*
 * Builds an array of cloud restore records from a list of checked file items, working in parallel
 * and reporting progress to a progress window. CreateRestoreFilesCollection keeps one ObjectState
 * in a field and hands that same instance to every partition of Parallel.ForEach, so all worker
 * threads share the bag of results and the file counter. Each iteration raises the counter and
 * queues a progress update on the caller's dispatcher. It then adds a record unless the item or
 * its OriginalItem is null. After the loop the bag is copied into the returned array.
 */
#region using

using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Windows.Threading;
using RalvaFen.CheckedDataModel;
using StorageTools.CloudData;
using DirectoryTreeInterfaces.Interfaces;
using RalteDor.ProgressBar;

#endregion

namespace RalteDor.ParallelActions
{
    public class DoParallelForCreateRestoreFiles
    {
        #region class level instances

        /// <summary>
        /// Replaced on each call; the loop callbacks and the final array copy all read this one
        /// instance.
        /// </summary>
        private ObjectState _objectState;

        #endregion

        public GetFileCloudItem[] CreateRestoreFilesCollection(System.Collections.Generic.List<IFileCheckedItem<IFileItem>> fileCheckedItems,
            ProgressBarService progressBarService, object paramName1 = null, object paramName2 = null)
        {
            // Dispatcher.CurrentDispatcher is the dispatcher of the calling thread, so every
            // progress update runs on that thread. A null list throws here on Count, and an empty
            // list runs no callbacks and yields an empty array.
            _objectState = new ObjectState
            {
                _progressBar = progressBarService,
                FileCounter = 0,
                TotalCount = fileCheckedItems.Count,
                ObjectStateName1 = paramName1,
                ObjectStateName2 = paramName2,
                Dispatcher = Dispatcher.CurrentDispatcher
            };


            // The local-init lambda returns the same shared object for every partition, which is
            // why the results go into a ConcurrentBag and the counter is raised with Interlocked.
            System.Threading.Tasks.ParallelLoopResult result =
                System.Threading.Tasks.Parallel.ForEach(fileCheckedItems, () => _objectState, DoActionCallback, DoLocalFinalCallback);

            // The length is the number of records added, which is less than the input count when
            // items were skipped, and the order taken from a ConcurrentBag is not defined.
            var gfci = new GetFileCloudItem[_objectState.ConcurrentBag.Count];

            _objectState.ConcurrentBag.CopyTo(gfci, 0);

            return gfci;
        }

        #region class callbacks methods

        /// <summary>
        /// Runs once per partition; progress is counted per file in DoActionCallback.
        /// </summary>
        private static void DoLocalFinalCallback(ObjectState objectState)
        {
        }

        /// <summary>
        /// Callback method
        /// </summary>
        private static ObjectState DoActionCallback(
            IFileCheckedItem<IFileItem> iterationItem, System.Threading.Tasks.ParallelLoopState parallelLoopState,
            ObjectState objectState)
        {
            // Progress is counted before the null checks, so skipped items still advance it; 10
            // items with 2 nulls still reach 10 of 10.
            objectState.UpdateProgressBar();

            if (iterationItem == null)
                return objectState;

            var originalItem = iterationItem.OriginalItem;

            if (originalItem == null)
                return objectState;

            objectState.ConcurrentBag.Add(new GetFileCloudItem
            {
                Key = originalItem.CloudKey,
                Name = originalItem.FileName,
                DirectoryName = originalItem.DirectoryName,
                FileSize = originalItem.FileSize,
                FullName = originalItem.FullPathName,
            });

            return objectState;
        }

        #endregion

        #region Nested type: ObjectState

        private class ObjectState
        {
            public readonly ConcurrentBag<GetFileCloudItem> ConcurrentBag = new ConcurrentBag<GetFileCloudItem>();

            public object ObjectStateName1;
            public object ObjectStateName2;
            public Dispatcher Dispatcher;
            public int FileCounter;
            public int TotalCount;
            /// <summary>
            /// The progress service the calling window has started.
            /// </summary>
            internal ProgressBarService _progressBar;

            public void UpdateProgressBar()
            {
                // The queued callback reads FileCounter when it runs, not when it is queued, so
                // several updates can show the same later count.
                Interlocked.Add(ref FileCounter, 1);
                this.Dispatcher.BeginInvoke(
                    DispatcherPriority.Normal, new Action<ObjectState>(UpdateProgressBarCallback), this);
            }

            private void UpdateProgressBarCallback(ObjectState obj)
            {
                if (obj == null)
                    return;

                // Integer percent, e.g. 3 of 8 gives 300 / 8 = 37; an update is queued only per
                // file, so TotalCount is never 0 here.
                int value = obj.FileCounter * 100 / obj.TotalCount;

                if (obj._progressBar == null)
                    return;

                if (obj._progressBar.ProgressBarWindow == null)
                    return;

                obj._progressBar.ProgressBarWindow.HeaderText = @"Creating the restore collection...";
                obj._progressBar.ProgressBarWindow.ProgressBar1_MainDescription =
                    $@"Iterating file: {obj.FileCounter} of {obj.TotalCount}.";
                obj._progressBar.ProgressBarWindow.ProgressBar1_DetailData = $@"Completed {value} %";
            }
        }

        #endregion
    }
}
