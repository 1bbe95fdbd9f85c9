/*
 * Handles application startup. It shows a notice, then reads the command-line switches and records
 * "/UseLogger" as an application property. It hooks a handler for unhandled UI-thread exceptions
 * and opens the main window. Any failure during this sequence, or any later unhandled dispatcher
 * exception, shows an error box and shuts the application down.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Threading;


namespace RalteDor
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        #region Methods

        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                MessageBox.Show("ICL Beta program starting... ");

                string[] args = e.Args;
                foreach (string s in args)
                {
                    // Both sides are lowered, so "/uselogger" and "/USELOGGER" both match.
                    var arg = s.ToLower();
                    if (arg == "/UseLogger".ToLower())
                    {
                        Properties.Add("UseLogger", true);
                    }
                }

                Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;

                var mainDialog = new MainWindow();
                mainDialog.Show();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                string message = $"Application Error {ex}";
                MessageBox.Show(message, "RalteDor Error", MessageBoxButton.OK, MessageBoxImage.Error);
                // Explicit mode makes the following Shutdown call the only thing that ends the
                // application, whatever windows are open.
                Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                Current.Shutdown();
            }
        }

        private void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Console.WriteLine(e.Exception.Message);
            string message = $"Application Error {e.Exception.Message}";
            MessageBox.Show(message, "RalteDor Error", MessageBoxButton.OK, MessageBoxImage.Error);
            // Marking the exception handled keeps WPF from running its default crash handling; the
            // shutdown below then ends the application in a controlled way.
            e.Handled = true;
            Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            Current.Shutdown();
        }

        #endregion
    }
}
