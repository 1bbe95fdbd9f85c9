/*
 * Sends each log line, by logger type, to the Windows event log, to the trace listeners, or to the
 * open log file. Any write can also append the line to a given path. The result overload counts
 * items per logger type so it can add an "n of m" prefix, and SetNumberOfFilesToProcess resets
 * that count. File output needs StartStreamWriterLogfile first; before it, or after
 * EndStreamWriterLogFile, those writes reach the trace listeners only. One instance lock guards
 * the writer, the counters and the path appends, while a static lock guards listener setup across
 * all instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using LogWinEvents;
using MEFLogger.WcfCustomListener;
using MEFLoggerInterfaces.Enums;
using MEFLoggerInterfaces.Interfaces;

namespace MEFLogger
{
    /// <summary>
    /// The logger exported to MEF. Cloud and MiroVel items go to the open stream writer log file
    /// and to the trace listeners, trace category items to the trace listeners only, and
    /// WinEventCopyRightAccountsLogSource items to the Windows event log. The first instance adds
    /// the WcfTraceListener that collects the trace messages for the client's log window.
    /// </summary>
    [Export(typeof(ILogger))]
    public class MEFLogManager : ILogger, ILoggerStreamWriterType
    {
        /// <summary>
        /// Static because Trace.Listeners is shared by the whole process. Two instances built at
        /// once on different threads could otherwise both find no WcfTraceListener and add two.
        /// </summary>
        private static readonly object TraceListenersLock = new object();
        private readonly object _syncRoot = new object();
        /// <summary>
        /// Per logger type counters; a type never set reads as zero through TryGetValue.
        /// </summary>
        private readonly Dictionary<LoggerTypeEnum, int> _numberOfFilesToProcess = new Dictionary<LoggerTypeEnum, int>();
        private readonly Dictionary<LoggerTypeEnum, int> _numberOfFilesProcessed = new Dictionary<LoggerTypeEnum, int>();
        private StreamWriter _streamWriter;

        /// <summary>
        /// The folder for stream writer log files given by name only.
        /// </summary>
        public static readonly string LogFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "RalteDor", "Logs");

        public MEFLogManager()
        {
            lock (TraceListenersLock)
            {
                if (!Trace.Listeners.OfType<WcfTraceListener>().Any())
                {
                    Trace.Listeners.Add(new WcfTraceListener());
                }
            }
        }

        #region ILogger

        public void WriteItem(LoggerTypeEnum loggerType, MessageTypeEnum messageType, string message)
        {
            WriteItem(loggerType, messageType, message, null);
        }

        public void WriteItem(LoggerTypeEnum loggerType, MessageTypeEnum messageType, string message, string path)
        {
            // This stamped line goes only to the log file and to the path; the event log and the
            // trace get the message without the time.
            var line = string.Format("{0:u} {1}: {2}", DateTime.Now, messageType, message);

            switch (loggerType)
            {
                case LoggerTypeEnum.WinEventCopyRightAccountsLogSource:
                    // Any message type other than Error or Warning is written as Information.
                    if (messageType == MessageTypeEnum.Error)
                    {
                        LogWinEventsHelper.LogErrorMessage(message);
                    }
                    else if (messageType == MessageTypeEnum.Warning)
                    {
                        LogWinEventsHelper.LogWarningMessage(message);
                    }
                    else
                    {
                        LogWinEventsHelper.LogInformationMessage(message);
                    }
                    break;
                case LoggerTypeEnum.LogTraceCategoryToDebugListeners:
                    Trace.WriteLine(messageType + ": " + message, loggerType.ToString());
                    break;
                // Every other logger type lands here; with no file open, the file line is skipped
                // and only the trace gets it.
                default:
                    lock (_syncRoot)
                    {
                        if (_streamWriter != null)
                        {
                            _streamWriter.WriteLine(line);
                        }
                    }
                    Trace.WriteLine(messageType + ": " + message, loggerType.ToString());
                    break;
            }

            // The lock keeps appends from this instance's threads from interleaving;
            // File.AppendAllText creates the file if it is missing.
            if (path != null)
            {
                lock (_syncRoot)
                {
                    File.AppendAllText(path, line + Environment.NewLine);
                }
            }
        }

        public void WriteItem(LoggerTypeEnum loggerType, string message, bool result, string path)
        {
            int numberOfFiles;
            int numberProcessed;
            // After SetNumberOfFilesToProcess(type, 3), three calls read 1, 2 and 3 of 3. Without
            // it the count still rises but gets no prefix.
            lock (_syncRoot)
            {
                _numberOfFilesToProcess.TryGetValue(loggerType, out numberOfFiles);
                _numberOfFilesProcessed.TryGetValue(loggerType, out numberProcessed);
                _numberOfFilesProcessed[loggerType] = ++numberProcessed;
            }

            if (numberOfFiles > 0)
            {
                message = string.Format("{0} of {1}: {2}", numberProcessed, numberOfFiles, message);
            }

            // A false result is logged as an Error and a true one as Normal.
            WriteItem(loggerType, result ? MessageTypeEnum.Normal : MessageTypeEnum.Error, message, path);
        }

        public void SetNumberOfFilesToProcess(LoggerTypeEnum loggerType, int numberOfFiles)
        {
            lock (_syncRoot)
            {
                _numberOfFilesToProcess[loggerType] = numberOfFiles;
                _numberOfFilesProcessed[loggerType] = 0;
            }
        }

        public void FlushAndCloseAllTraceListeners()
        {
            // Trace.Close flushes and closes every registered listener for the whole process, not
            // only this logger's.
            Trace.Close();
            EndStreamWriterLogFile();
        }

        #endregion ILogger

        #region ILoggerStreamWriterType

        public void StartStreamWriterLogfile(string fileName, string header)
        {
            // Path.Combine returns fileName unchanged when it is rooted, so a full path bypasses
            // LogFolder; CreateDirectory does nothing if the folder exists.
            var fullPath = Path.Combine(LogFolder, fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));

            lock (_syncRoot)
            {
                // Only one file stays open: a previous writer is closed first. Passing true
                // appends to an existing file, and AutoFlush sends each line to disk at once.
                if (_streamWriter != null)
                {
                    _streamWriter.Dispose();
                }

                _streamWriter = new StreamWriter(fullPath, true) { AutoFlush = true };
                _streamWriter.WriteLine(header);
            }
        }

        public void EndStreamWriterLogFile()
        {
            lock (_syncRoot)
            {
                if (_streamWriter != null)
                {
                    _streamWriter.Dispose();
                    _streamWriter = null;
                }
            }
        }

        #endregion ILoggerStreamWriterType
    }
}
