/*
 * Tests the logger that MefLoggerAttribute.Logger exposes. One test starts a stream-writer log
 * file with a heading, writes a Cloud informational item, ends the file, and reads it back. The
 * other writes a trace item and checks that LogWindowCtl.GetBatchOfWcfMessages returns it in the
 * first batch but not in the second.
 */
using System;
using System.IO;
using System.Linq;
using AttsInjectorHelper;
using MEFLogger.LogWindowParts;
using MEFLogger.WcfCustomListener;
using MEFLoggerInterfaces.Enums;
using MEFLoggerInterfaces.Interfaces;
using Xunit;

namespace Helpers.Tests
{
    /// <summary>
    /// The logger that MefLoggerAttribute composes, used the way the cloud library and the service
    /// use it.
    /// </summary>
    public class LoggerTests
    {
        [Fact]
        public void ItemWrittenDuringAStreamWriterLogfileIsInThatFile()
        {
            // The file name is unique to this run, and the file is deleted in the finally block.
            var logFile = Path.Combine(Path.GetTempPath(), "HelpersTests_" + Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                ((ILoggerStreamWriterType)MefLoggerAttribute.Logger).StartStreamWriterLogfile(logFile, "Transfer Single File");
                MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.Cloud, MessageTypeEnum.Informational, "File to transfer ->C:\\a.txt", null);
                ((ILoggerStreamWriterType)MefLoggerAttribute.Logger).EndStreamWriterLogFile();

                var lines = File.ReadAllLines(logFile);
                Assert.Equal("Transfer Single File", lines[0]);
                // Only the end of the line is checked, because the item's line carries text before
                // "Informational:" that this test does not fix.
                Assert.EndsWith("Informational: File to transfer ->C:\\a.txt", lines[1]);
            }
            finally
            {
                File.Delete(logFile);
            }
        }

        [Fact]
        public void TraceMessagesAreTakenOnceAsABatch()
        {
            // The GUID makes the message unique, so trace items written earlier cannot match it.
            var message = "trace " + Guid.NewGuid().ToString("N");
            MefLoggerAttribute.Logger.WriteItem(LoggerTypeEnum.LogTraceCategoryToDebugListeners, MessageTypeEnum.Information, message);

            WcfTraceListenerMessage[] first;
            WcfTraceListenerMessage[] second;
            LogWindowCtl.GetBatchOfWcfMessages(out first);
            LogWindowCtl.GetBatchOfWcfMessages(out second);

            Assert.Contains(first.SelectMany(m => m.Messages), m => m.EndsWith(message));
            // The second call no longer returns the message, because taking a batch removes the
            // messages it returns.
            Assert.DoesNotContain(second.SelectMany(m => m.Messages), m => m.EndsWith(message));
        }
    }
}
