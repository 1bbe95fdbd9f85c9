/*
 * Lists the full names of the given backup items in a window, one small navy text block per item
 * in enumeration order, with a button that closes it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using StorageTools.BackupData;

namespace RalteDor
{
    /// <summary>
    /// Interaction logic for FilesCheckedWindow.xaml
    /// </summary>
    public partial class FilesCheckedWindow : Window
    {
        public FilesCheckedWindow(IEnumerable<FileBackupItem> filesForBackupList)
        {
            InitializeComponent();

            // The sequence is enumerated once, after InitializeComponent has created
            // listViewFilesChecked; an empty sequence leaves the list empty, and a null one throws
            // before any row is added.
            foreach(var filesChecked in filesForBackupList)
            listViewFilesChecked.Items.Add(new TextBlock 
                                            { 
                                                Text = filesChecked.FullName, 
                                                FontSize = 8, 
                                                Foreground = Brushes.Navy 
                                            }
                                           );
        }


        /// <summary>
        /// Event handler for btnClose Click.
        /// Closes Window.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

    } //EoF FilesChecked.xaml.cs
} //NS
