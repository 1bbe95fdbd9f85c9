/*
 * Narrows a list of local file paths to the ones whose creation and last-write times differ from
 * the timestamps stored in cloud metadata, checking up to eight files at a time. The public method
 * validates its arguments, then runs Parallel.ForEach with one ObjectState object that every
 * worker receives. The result bag, message bag and counter are therefore shared, and are touched
 * through concurrent collections and Interlocked. Each iteration decides to keep or skip its file
 * and reports progress at the 25, 50 and 75 percent marks. Afterwards the collected messages go to
 * the logger and the kept paths are copied into a new list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using AttsInjectorHelper;
using SelsaVel.CloudStorage;
using SelsaVel.CloudStorage.MetaData;
using SelsaVel.CloudStorage.MetaData.Enums;
using MEFLoggerInterfaces.Enums;

namespace SelsaVel.ParellelActions
{
    /// <summary>
    ///     Implementation of the TPL for a parallel filter files process
    ///     It works by comparing the creation and last write times for each file to filter them by
    /// </summary>
    /// <typeparam name="TMetaData">The type of the metadata struct</typeparam>
    internal partial class DoParallelFilterFiles<TMetaData>
    {
        /// <summary>
        /// Set by each run of the filter method; the static callbacks below take their storage
        /// object from ObjectState instead.
        /// </summary>
        private CloudStorageBase _cloudStorageBase;

        /// <summary>
        ///     Filters the files for Backup-Actions
        /// </summary>
        /// <param name="files"></param>
        /// <param name="cancellationToken"></param>
        /// <param name="cloudStorageBase"></param>
        /// <param name="cloudMetaData"></param>
        /// <param name="progressCallback"></param>
        /// <returns></returns>
        public List<string> FilterFilesByBackupDetectionAttributes(List<string> files, CancellationToken cancellationToken, CloudStorageBase cloudStorageBase, CloudMetaData<TMetaData> cloudMetaData, Action<double, double, int, string> progressCallback)
        {
            if (files == null)
            {
                throw new ArgumentNullException("files");
            }
            // An empty list returns the same instance before the remaining arguments are checked,
            // so a null storage, metadata or callback is not reported in that case.
            if (files.Count == 0)
            {
                return files;
            }
            if (cloudStorageBase == null)
            {
                throw new ArgumentNullException("cloudStorageBase");
            }
            if (cloudMetaData == null)
            {
                throw new ArgumentNullException("cloudMetaData");
            }
            if (progressCallback == null)
            {
                throw new ArgumentNullException("progressCallback");
            }
            // Without connectivity no metadata is compared and every path is returned unfiltered,
            // so all files count as needing backup.
            if (!cloudStorageBase.CheckConnectivity())
            {
                return files;
            }
            progressCallback(0.0, 0.0, 0, "Starting the Parallel Filter-Files Operation...");
            _cloudStorageBase = cloudStorageBase;
            // One instance serves the whole run. TotalCount is the divisor for the progress
            // percentage, and Iterator starts the count at zero.
            ObjectState objectState = new ObjectState
            {
                CloudStorageBase = cloudStorageBase,
                CloudMetaData = cloudMetaData,
                ProgressCallback = progressCallback,
                Iterator = 0,
                TotalCount = files.Count
            };
            var options = new ParallelOptions
            {
                CancellationToken = cancellationToken,
                MaxDegreeOfParallelism = 8
            };
            try
            {
                // The local-init lambda returns the same objectState for every worker, so all
                // iterations add to one pair of bags and one counter.
                Parallel.ForEach(
                    files,
                    options,
                    () =>
                    objectState,
                    DoActionCallback,
                    DoLocalFinalCallback);
            }
            catch (OperationCanceledException ex)
            {
                // Cancellation is written to the console and not rethrown. Execution continues,
                // and the method returns whatever paths were added before the loop stopped.
                Console.WriteLine(ex);
            }
            OutputToLogger(objectState);
            // The bag keeps no order, so the returned paths need not follow the input order.
            var retVal = new List<string>(objectState.ConcurrentBag.Count);
            foreach (string item in objectState.ConcurrentBag)
            {
                retVal.Add(item);
            }
            // Disposed only after the bag has been copied into retVal.
            objectState.Dispose();
            progressCallback(0.0, 0.0, 0, "Finished the Parallel Filter-Files Operation...");
            return retVal;
        }

        /// <summary>
        ///     Outputs the result of the operation to the Logger
        /// </summary>
        /// <param name="objectState"></param>
        private void OutputToLogger(ObjectState objectState)
        {
            // The header goes out first, then one line per file decision in the bag's order.
            MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.MiroVel, MessageTypeEnum.Normal, "Filter TimeStamp results;", null);
            foreach (string item in objectState.ConcurrentMessageBag)
            {
                MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.MiroVel, MessageTypeEnum.Normal, item, null);
            }
            MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.MiroVel, MessageTypeEnum.Normal, "Transfer Files results;", null);
        }

        /// <summary>
        ///     Executes on the final callback of the operation
        /// </summary>
        /// <param name="objectState"></param>
        private static void DoLocalFinalCallback(ObjectState objectState)
        {
        }

        /// <summary>
        ///     The action callback for the parallel function
        /// </summary>
        /// <param name="iterationItem"></param>
        /// <param name="parallelLoopState"></param>
        /// <param name="objectState"></param>
        /// <returns></returns>
        private static ObjectState DoActionCallback(
            string iterationItem,
            ParallelLoopState parallelLoopState,
            ObjectState objectState)
        {
            if (string.IsNullOrEmpty(iterationItem))
            {
                return objectState;
            }
            // The same FileInfo supplies both the key for the metadata lookup and the local
            // timestamps to compare.
            var fileInfo = new FileInfo(iterationItem);
            string targetKey = CloudStorageBase.CreateFinalKeyName(fileInfo);
            bool ctMatch = false;
            bool lwMatch = false;
            SortedList<string, string> metaDataSelection;
            string creationTimeMetaData;
            string lastWriteTimeMetaData;
            // When there is no metadata object, no entry for the key, or a missing attribute, the
            // corresponding flag stays false and the file is kept.
            if (objectState.CloudMetaData != null && objectState.CloudMetaData.RetrieveMetaDataAttribute(targetKey, out metaDataSelection))
            {
                if (metaDataSelection != null &&
                    metaDataSelection.TryGetValue(CloudMetaDataAttributesEnum.CreationTime.ToString(), out creationTimeMetaData))
                {
                    // Both sides are compared as invariant-culture strings, so the stored value
                    // matches only if it was written in the same format.
                    ctMatch = creationTimeMetaData == fileInfo.CreationTime.ToString(CultureInfo.InvariantCulture);
                }
                if (metaDataSelection != null &&
                    metaDataSelection.TryGetValue(CloudMetaDataAttributesEnum.LastWriteTime.ToString(), out lastWriteTimeMetaData))
                {
                    lwMatch = lastWriteTimeMetaData == fileInfo.LastWriteTime.ToString(CultureInfo.InvariantCulture);
                }
            }
            string resultAction = "No Add";
            // A file is skipped only when both timestamps match; for example, a matching creation
            // time with a changed last-write time still adds the path.
            if (!(ctMatch && lwMatch))
            {
                objectState.ConcurrentBag.Add(iterationItem);
                resultAction = string.Format("Added {0} to concurrentBag.", iterationItem);
            }
            string actionResult = string.Format("File {0} timestamps match results -> CT={1};LW={2}; Action={3}", targetKey, ctMatch, lwMatch, resultAction);
            objectState.ConcurrentMessageBag.Add(actionResult);
            // Update the progress counter and progress callback
            int iterator = Interlocked.Add(ref objectState.Iterator, 1);
            var totalCount = objectState.TotalCount;
            // Integer percent of this worker's own count, e.g. 50 of 200 files gives 25; with small
            // totals a threshold can be skipped, and with large ones several counts give it.
            int msgValue = (iterator * 100) / totalCount;
            switch (msgValue)
            {
                case 25:
                case 50:
                case 75:
                    {
                        // The arguments are the percentage as a double, the total file count and
                        // the percentage as an integer, followed by a readable message.
                        objectState.ProgressCallback(msgValue * 1.0, totalCount, msgValue, string.Format("Parallel Filter-Files Operation at {0}%", msgValue));
                        break;
                    }
            }
            return objectState;
        }

        /// <summary>
        ///     Internal class to  manage state for the operation
        /// </summary>
        private partial class ObjectState : IDisposable
        {
            /// <summary>
            /// Both bags are ConcurrentBag because several workers add to the same instance at the
            /// same time.
            /// </summary>
            public volatile ConcurrentBag<string> ConcurrentBag = new ConcurrentBag<string>();
            
            public volatile ConcurrentBag<string> ConcurrentMessageBag = new ConcurrentBag<string>();

            public CloudStorageBase CloudStorageBase;
            public CloudMetaData<TMetaData> CloudMetaData;
            public Action<double, double, int, string> ProgressCallback;
            public int Iterator;
            public int TotalCount;
        }
    }
}
