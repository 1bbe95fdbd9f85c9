using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using MEFLogger.LogWindowParts;
using MEFLoggerInterfaces.Enums;

namespace MEFLoggerWpfWindow
{
    /// <summary>
    /// Shows the service's trace messages that the client passes to LogWindowCtl. Closing only
    /// hides the window until KillWindow is set.
    /// </summary>
    public class LogWindow : Window
    {
        private readonly TextBox _textBox;

        /// <summary>
        /// Set when the program shuts down, so that Close really closes the window.
        /// </summary>
        public static bool KillWindow { get; set; }

        public LogWindow()
        {
            Title = "Logger";
            Width = 640;
            Height = 400;
            _textBox = new TextBox
                           {
                               IsReadOnly = true,
                               TextWrapping = TextWrapping.NoWrap,
                               VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                               HorizontalScrollBarVisibility = ScrollBarVisibility.Auto
                           };
            Content = _textBox;
            LogWindowCtl.WcfMessageWritten += OnWcfMessageWritten;
        }

        /// <summary>
        /// The messages arrive on the poll task's thread, so they are appended on the window's own.
        /// </summary>
        private void OnWcfMessageWritten(MessageTypeEnum messageType, string message, int documentId)
        {
            Dispatcher.BeginInvoke(new Action(() =>
                                                  {
                                                      _textBox.AppendText(string.Format("[{0}] {1}{2}", documentId, message, Environment.NewLine));
                                                      _textBox.ScrollToEnd();
                                                  }));
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (!KillWindow)
            {
                e.Cancel = true;
                Hide();
            }

            base.OnClosing(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            LogWindowCtl.WcfMessageWritten -= OnWcfMessageWritten;
            base.OnClosed(e);
        }
    }
}
