/*
 * Checks the logging, exception-handling and progress-bar aspects through what they leave behind.
 * Each logging test adds a TraceListener that collects the logger's trace lines, then removes it
 * in finally so one test's listener never collects another test's lines. The first two tests call
 * woven library methods and count the matching entry, error, success and exit lines. The third
 * calls the Amazon transfer aspect's OnException by hand with built MethodExecutionArgs. The
 * fourth runs the progress-bar aspect's PostSharp initialization steps in runtime order and checks
 * which bar it injects.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using Amazon.S3;
using AttributesCodeInjector.AttsException;
using AttsInjectorHelper;
using ICLProgressBarInterface;
using PostSharp.Aspects;
using PostSharp.Aspects.Advices;
using ReflectionHelper;
using SelsaVel;
using Xunit;

namespace Helpers.Tests
{
    /// <summary>
    /// The aspects as the weaver joins them to the program's classes, and the Amazon transfer exception
    /// aspect called directly, as 011 AmazonS3ToolsDevPay calls it.
    /// </summary>
    public class AspectTests
    {
        /// <summary>Keeps the lines the MEF logger writes to the trace listeners.</summary>
        private class TraceLines : TraceListener
        {
            public readonly List<string> Lines = new List<string>();

            /// <summary>
            /// Write is left empty, so only whole WriteLine messages are kept and Logged matches
            /// complete lines.
            /// </summary>
            public override void Write(string message)
            {
            }

            public override void WriteLine(string message)
            {
                // Listeners can be called from several threads, so adds and reads lock the same
                // list.
                lock (Lines)
                {
                    Lines.Add(message);
                }
            }

            public string[] Logged(string text)
            {
                lock (Lines)
                {
                    // Keeps only lines with the logger's category prefix that mention the text, so
                    // other trace output can't change the counts the tests assert.
                    return Lines.Where(line => line.StartsWith("LogTraceCategoryToDebugListeners") && line.Contains(text)).ToArray();
                }
            }
        }

        private static TraceLines Listen()
        {
            var lines = new TraceLines();
            // Trace.Listeners is process-wide, so the caller must remove the returned listener;
            // each test does this in finally.
            Trace.Listeners.Add(lines);
            return lines;
        }

        [Fact]
        public void CatchAllMemberThatThrowsReturnsItsDefaultAndLogs()
        {
            var lines = Listen();
            try
            {
                // [MefLogger] on the class, then [CatchAllExceptionHandling] and [MefLogger] on the method:
                // the method's logger sees the exception, the handler swallows it, the class's logger
                // sees a success.
                Assert.False(ReflectionHelperTool.DoesPropertyNameExist(null, "Name"));

                // Two entry lines, one from the class-level logger and one from the method-level
                // logger.
                Assert.Equal(2, lines.Logged("On Entry to ReflectionHelperTool.DoesPropertyNameExist").Length);
                // Only the method's logger sees the exception, so there is exactly one error line.
                Assert.Single(lines.Logged("Error for ReflectionHelperTool.DoesPropertyNameExist"));
                Assert.Contains(new EventLog("Application").Entries.Cast<EventLogEntry>(),
                    entry => entry.Message.Contains("ReflectionHelperTool.DoesPropertyNameExist threw the exception - System.NullReferenceException"));
            }
            finally
            {
                Trace.Listeners.Remove(lines);
            }
        }

        [Fact]
        public void BoundaryAdviceRunsOnEntryOnSuccessOnExitInOrder()
        {
            var lines = Listen();
            try
            {
                Assert.Equal("root", tblRootFolderName.CreatetblRootFolderName("root").RootFolderName);

                var logged = lines.Logged("tblRootFolderName.CreatetblRootFolderName");
                // Exactly three lines, one for each advice, kept in the order the listener
                // received them.
                Assert.Equal(3, logged.Length);
                Assert.Contains("On Entry to", logged[0]);
                Assert.Contains("Result: Success for", logged[1]);
                Assert.Contains("On Exit from", logged[2]);
            }
            finally
            {
                Trace.Listeners.Remove(lines);
            }
        }

        [Fact]
        public void TransferErrorsReachTheHandlerWithAMessage()
        {
            string shown = null;
            var aspect = new AmazonTransferFileExceptionHandlingAttribute(LoggingLevel.Disabled);
            // The handler keeps only the last message, so each assertion reads what the latest
            // OnException reported.
            aspect.TransferToAmazonS3Error = (sender, e) => shown = e.ErrorMessageToDisplay;

            // Built with a null instance and null arguments because no woven method stands behind
            // this call; only Exception is set.
            var args = new MethodExecutionArgs(null, null) { Exception = new WebException("connection reset") };
            aspect.OnException(args);
            Assert.Contains("connection reset", shown);
            // The failure becomes a return value of false with Continue, so the caller gets false
            // instead of the exception.
            Assert.Equal(FlowBehavior.Continue, args.FlowBehavior);
            Assert.Equal(false, args.ReturnValue);

            // For an AmazonS3Exception, the displayed message carries the error code, here
            // NoSuchBucket.
            aspect.OnException(new MethodExecutionArgs(null, null) { Exception = new AmazonS3Exception("The bucket is gone", "NoSuchBucket") });
            Assert.Contains("NoSuchBucket", shown);
        }

        /// <summary>
        /// Every member is a no-op, so the aspect can create and drive the bar without any window.
        /// </summary>
        private class HiddenBar : IMiniProgressBar
        {
            public void SetHeaderText(string text) { }
            public void CloseWindow() { }
            public void ShowWindow() { }
            public void HideWindow() { }
        }

        [Fact]
        public void EveryMiniProgressBarAspectHandsOnTheWindow()
        {
            var method = typeof(HiddenBar).GetMethod("ShowWindow");
            // A first aspect is initialized on the same method beforehand, so the test shows the
            // second aspect still gets its own bar.
            new MiniProgressBarAttribute("first", typeof(HiddenBar)).RuntimeInitialize(method);
            var second = new MiniProgressBarAttribute("second", typeof(HiddenBar));
            second.RuntimeInitialize(method);

            IMiniProgressBar injected = null;
            // CreateInstance gives the per-instance copy; its property is replaced by a setter
            // that records the bar the copy injects.
            var copy = (MiniProgressBarAttribute)second.CreateInstance(null);
            copy.MiniProgressBar = new Property<IMiniProgressBar> { Set = bar => injected = bar };
            // The per-instance step runs after the property is set up and must hand a HiddenBar to
            // the setter.
            copy.RuntimeInitializeInstance();
            Assert.IsType<HiddenBar>(injected);
        }
    }
}
