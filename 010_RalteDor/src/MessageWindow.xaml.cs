/*
 * Shows a text message in a WPF window, taking it either when the window is built or later through
 * SetMessageToDiplay.
 */
using System.Windows;
using System.Windows.Controls;

using AttributesCodeInjector;
using AttributesCodeInjector.AttsException;
using AttributesCodeInjector.AttsThreading;
using PostSharp.Extensibility;


namespace RalteDor
{
    /// <summary>
    /// Interaction logic for MessageWindow.xaml
    /// </summary>
    public partial class MessageWindow : Window
    {
        public MessageWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chaining to the parameterless constructor runs InitializeComponent first, so txtMessage
        /// exists before the text is assigned.
        /// </summary>
        public MessageWindow(string messageToDisplay)
            :this()
        {
            txtMessage.Text = messageToDisplay;
        }

        [OnGuiThread]
        [CatchAllExceptionHandling]
        public void SetMessageToDiplay(string messageToDisplay)
        {
            txtMessage.Text = messageToDisplay;
        }

    }
}
