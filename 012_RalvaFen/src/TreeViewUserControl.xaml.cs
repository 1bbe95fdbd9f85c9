/*
 * A WPF user control that holds a list view, a tree view and a details list, and mostly passes its
 * child controls' events on to outside subscribers. Checkbox and context-menu handlers from the
 * item templates raise the matching public events; the menu handlers then close the ContextMenu
 * that contains the sender, which they find by walking up the visual tree. A splitter drag handler
 * stops the first grid column from growing past its MaxWidth, and SizeChanged recomputes that
 * MaxWidth as a percentage of the control's width. Other public methods swap the item-template
 * resource dictionary, save settings and enable or disable the inner lists.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AttributesCodeInjector.AttsException;
using RalvaFen.EventArgs;


namespace RalvaFen
{
    /// <summary>
    /// Interaction logic for TreeViewUserControl.xaml
    /// </summary>
    public partial class TreeViewUserControl : UserControl
    {
        #region BubbleEvents

        /// <summary>
        /// Each event uses explicit add/remove accessors over a private delegate field, so the
        /// handlers below can test the field for null and invoke it directly.
        /// </summary>
        private EventHandler<SplitterEventArgs> splitterMoved;
        public event EventHandler<SplitterEventArgs> SplitterMoved // Not a Bubble
        {
            add { splitterMoved += value; }
            remove { splitterMoved -= value; }
        }        

        /// <summary>
        /// The three directory checkbox delegates are raised by CheckBox_Checked,
        /// CheckBox_Unchecked and CheckBox_Click, and the file ones below by the FilesCheckBox_
        /// handlers.
        /// </summary>
        private RoutedEventHandler directoryCheckboxChecked;
        public event RoutedEventHandler DirectoryCheckboxChecked
        {
            add { directoryCheckboxChecked += value; }
            remove { directoryCheckboxChecked -= value; }
        }

        private RoutedEventHandler directoryCheckboxUnChecked;
        public event RoutedEventHandler DirectoryCheckboxUnChecked
        {
            add { directoryCheckboxUnChecked += value; }
            remove { directoryCheckboxUnChecked -= value; }
        }

        private RoutedEventHandler directoryCheckboxClicked;
        public event RoutedEventHandler DirectoryCheckboxClicked
        {
            add { directoryCheckboxClicked += value; }
            remove { directoryCheckboxClicked -= value; }
        }

        
        private RoutedEventHandler fileCheckboxChecked;
        public event RoutedEventHandler FileCheckboxChecked
        {
            add { fileCheckboxChecked += value; }
            remove { fileCheckboxChecked -= value; }
        }

        private RoutedEventHandler fileCheckboxUnChecked;
        public event RoutedEventHandler FileCheckboxUnChecked
        {
            add { fileCheckboxUnChecked += value; }
            remove { fileCheckboxUnChecked -= value; }
        }

        private RoutedEventHandler fileCheckboxClicked;
        public event RoutedEventHandler FileCheckboxClicked
        {
            add { fileCheckboxClicked += value; }
            remove { fileCheckboxClicked -= value; }
        }

        
        /// <summary>
        /// Raised by cbtvScheduleNumber_SelectionChanged, which passes its
        /// SelectionChangedEventArgs as plain EventArgs.
        /// </summary>
        private EventHandler directoryScheduleNumberUpdated;
        public event EventHandler DirectoryScheduleNumberUpdated
        {
            add { directoryScheduleNumberUpdated += value; }
            remove { directoryScheduleNumberUpdated -= value; }
        }

        private EventHandler listViewScheduleNumberUpdated;
        public event EventHandler ListViewScheduleNumberUpdated
        {
            add { listViewScheduleNumberUpdated += value; }
            remove { listViewScheduleNumberUpdated -= value; }
        }

        /// <summary>
        /// Raised by menuItemRefresh_Click with the click's RoutedEventArgs.
        /// </summary>
        private EventHandler directoryRefreshClicked;
        public event EventHandler DirectoryRefreshClicked
        {
            add { directoryRefreshClicked += value; }
            remove { directoryRefreshClicked -= value; }
        }

        #endregion BubbleEvents

        #region UserControlProperties

        public ListView DirectoryListView
        {
            get { return directoryListView; }
        }

        public TreeView DetailsTreeView
        {
            get { return detailsTreeView; }
        }

        public string CurrentDriveSelected { get; set; }

        public string PriorDriveSelected { get; set; }

        /// <summary>
        /// Reads and writes the first column of treeGrid. Width is a GridLength, so its Value is in
        /// pixels only when the unit type is Absolute.
        /// </summary>
        public GridLength TreeViewContainerWidth
        {
            get { return treeGrid.ColumnDefinitions[0].Width; }
            set { treeGrid.ColumnDefinitions[0].Width = value; }
        }

        /// <summary>
        /// This is the same MaxWidth that tvUserControl_SizeChanged overwrites, so a value set here
        /// lasts only until the next resize, unless the percent is 0.
        /// </summary>
        public Double TreeViewContainerMaxWidth
        {
            get { return treeGrid.ColumnDefinitions[0].MaxWidth; }
            set { treeGrid.ColumnDefinitions[0].MaxWidth = value; }
        }

        /// <summary>
        /// A whole-number percentage of the control's width. 0 turns off the MaxWidth recomputation
        /// in tvUserControl_SizeChanged.
        /// </summary>
        public int TreeViewContainerMaxWidthPercent { get; set; }
        #endregion UserControlProperties

        public TreeViewUserControl()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Save the current user settings
        /// </summary>
        [CatchAllExceptionHandling]
        public void SaveUserSettings()
        {
            // Writes the current values of the application's settings class to its storage.
            Properties.Settings.Default.Save();
        }

        #region Directory ItemTemplate Events

        [CatchAllExceptionHandling]
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // The null check skips the call when nobody has subscribed. Sender and args are passed
            // on unchanged, so subscribers receive the checkbox itself as sender.
            if (directoryCheckboxChecked != null)
            {
                directoryCheckboxChecked(sender, e);
            }
        }

        [CatchAllExceptionHandling]
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (directoryCheckboxUnChecked != null)
            {
                directoryCheckboxUnChecked(sender, e);
            }
        }

        [CatchAllExceptionHandling]
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (directoryCheckboxClicked != null)
            {
                directoryCheckboxClicked(sender, e);
            }
        }
        #endregion Directory ItemTemplate Events

        #region Files ItemTemplate Events

        /// <summary>
        /// The file checkbox handlers follow the same pattern as the directory ones, passing sender
        /// and args on unchanged.
        /// </summary>
        private void FilesCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (fileCheckboxChecked != null)
            {
                fileCheckboxChecked(sender, e);
            }
        }

        private void FilesCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (fileCheckboxUnChecked != null)
            {
                fileCheckboxUnChecked(sender, e);
            }
        }

        private void FilesCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (fileCheckboxClicked != null)
            {
                fileCheckboxClicked(sender, e);
            }
        }

        #endregion Files ItemTemplate Events

        #region GridSplitter Events

        private void treeViewSplitter_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // Compares the current column width with its cap before the drag goes on. For example,
            // with MaxWidth 300 and Width 300 the drag is cancelled and SplitterMoved is not
            // raised.
            if (TreeViewContainerWidth.Value >= TreeViewContainerMaxWidth)
            {
                treeViewSplitter.CancelDrag();
                return;
            }

            if (splitterMoved != null)
            {
                // Only the horizontal offset of this drag step is passed on, and the sender is the
                // splitter.
                splitterMoved(sender, new SplitterEventArgs { TreeViewSplitterHorizontalChange = e.HorizontalChange });
            }
        }

        #endregion GridSplitter Events

        #region ItemTemplate Logic

        [CatchAllExceptionHandling]
        public void SetItemTemplatesType(bool showComboBoxes)
        {
            // Pack-style relative URIs into this assembly. Both files must be compiled as
            // resources of the RalvaFen assembly for LoadComponent to find them.
            string controlDictStyle = showComboBoxes ? "/RalvaFen;component/ShowComboBoxesStyle.xaml" : "/RalvaFen;component/HideComboBoxesStyle.xaml";

            // The chosen dictionary replaces whatever tvUserControl's resources had merged, so
            // templates that refer to its keys pick up the new style.
            SetResourceToUse(controlDictStyle, this.tvUserControl.Resources);            
        }

        [CatchAllExceptionHandling]
        private static void SetResourceToUse(string controlDictStyle, ResourceDictionary resourceDictionary)
        {
            //Load the new controller dictionary that we want to use.
            var uri = new Uri(controlDictStyle, UriKind.Relative);
            // LoadComponent parses the XAML at the relative URI. The `as` cast gives null if the
            // loaded root is not a ResourceDictionary.
            var styleToUse = Application.LoadComponent(uri) as ResourceDictionary;

            //... and add it to the control resources.
            resourceDictionary.MergedDictionaries.Clear();
            // Because the merged list is cleared first, repeated calls swap between the two styles
            // rather than stacking them.
            resourceDictionary.MergedDictionaries.Add(styleToUse);
        }

        #endregion ItemTemplate Logic

        #region Helper Logic

        [CatchAllExceptionHandling]
        private static ContextMenu GetContextMenuControl(object sender)
        {
            // Stays null and is returned only when the walk reaches the top of the visual tree
            // without finding a ContextMenu.
            ContextMenu contextMenuControl = null;

            DependencyObject dependencyObject = sender as DependencyObject;

            // Climbs parent by parent from the sender and returns the first ContextMenu ancestor.
            // A sender that is not a DependencyObject gives null at once.
            while (dependencyObject != null)
            {
                if (dependencyObject is ContextMenu)
                {
                    return dependencyObject as ContextMenu;
                }

                dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
            }

            return contextMenuControl;
        }

        [CatchAllExceptionHandling]
        private void cbtvScheduleNumber_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (directoryScheduleNumberUpdated != null)
            {
                // Subscribers run before the menu is closed, so the menu is still open while they
                // handle the selection.
                directoryScheduleNumberUpdated(sender, e);
            }

            ContextMenu contextMenu = GetContextMenuControl(sender);

            if (contextMenu != null)
            {
                // Closes the menu after a choice so it does not stay open over the control.
                contextMenu.IsOpen = false;
            }
        }

        private void menuItemRefresh_Click(object sender, RoutedEventArgs e)
        {
            if (directoryRefreshClicked != null)
            {
                directoryRefreshClicked(sender, e);
            }

            ContextMenu contextMenu = GetContextMenuControl(sender);

            if (contextMenu != null)
            {
                contextMenu.IsOpen = false;
            }
        }

        // NOTE : bubble not used here.
        [CatchAllExceptionHandling]
        private void cblvScheduleNumber_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This handler raises no event. It only closes the menu that holds the combo box.
            ContextMenu contextMenu = GetContextMenuControl(sender);

            if (contextMenu != null)
            {
                contextMenu.IsOpen = false;
            }
        }

        #endregion Helper Logic

        // Lock/UnLock the Drives while Processing detail.
        [CatchAllExceptionHandling]
        public void LockUnLockDrivesUi(bool isEnabled)
        {
            // Each of these methods checks its named field for null before setting IsEnabled, so a
            // call when the field is null does nothing.
            if (this.directoryListView != null)
            {
                this.directoryListView.IsEnabled = isEnabled;
            }
        }

        // Lock/UnLock the TreeView while Processing detail.
        [CatchAllExceptionHandling]
        public void LockUnLockTreeViewUi(bool isEnabled)
        {
            if (this.detailsTreeView != null)
            {
                this.detailsTreeView.IsEnabled = isEnabled;
            }
        }

        [CatchAllExceptionHandling]
        public void LockUnLockTreeViewDetailsUi(bool isEnabled)
        {
            // Enables or disables the details list in the same way as the two methods above.
            if (this.detailsListView != null)
            {
                this.detailsListView.IsEnabled = isEnabled;
            }
        }

        private void tvUserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (TreeViewContainerMaxWidthPercent == 0)
            {
                return;
            }

            // TreeViewContainerMaxWidth Calculation ...

            float percentWidthFloat = (TreeViewContainerMaxWidthPercent / 100f);
            // Dividing by 100f keeps the fraction; integer division would give 0 for any value
            // under 100. For example, ActualWidth 800 and percent 40 give 0.4 × 800 = 320.
            double treeViewMaxWidth = this.ActualWidth * percentWidthFloat;

            // Sets the same column MaxWidth that treeViewSplitter_DragDelta compares against, so
            // the splitter cap follows the control's width.
            this.treeGrid.ColumnDefinitions[0].MaxWidth = treeViewMaxWidth;
        }

        
    }
}
