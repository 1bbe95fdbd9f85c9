/*
 * Base view model for tree nodes that tracks expanded, selected and checked state, a schedule
 * number and two colour strings, raising PropertyChanged when each changes. A node built with lazy
 * loading starts with one shared placeholder child. The first time IsExpanded or IsChecked is set
 * on such a node, the placeholder is removed and the overridable LoadChildren fills in the real
 * children. Expanding a node also expands its whole parent chain. Static events carry progress
 * values and footer text to their listeners and are shared by every node.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using AttributesCodeInjector.AttsException;
using DirectoryTreeInterfaces.Interfaces;
using DirectoryViewModelBase.Enums;
using ICLInterface;
using RalvaFen;
using RalvaFen.CheckedDataModel;
using RalvaFen.Interfaces;

namespace DirectoryViewModelBase.BaseClasses
{
    public class TreeViewItemViewModel : ViewModelBase, INotifyPropertyChanged, ITreeViewItemViewModel
    {
        /// <summary>
        /// Placeholder shared by all nodes, built once through the private constructor; it marks a
        /// node whose children are not yet loaded.
        /// </summary>
        private static ITreeViewItemViewModel DummyChild;
        private readonly ObservableCollection<ITreeViewItemViewModel> _children;
        private readonly ITreeViewItemViewModel _parent;
        protected TreeViewUserControl TreeViewUserControl;
        private bool _isExpanded;
        private bool _isSelected;
        private bool _isChecked;
        private int _scheduleNumber;

        /// <summary>
        /// These events are static, so one subscription receives events raised by any node, and its
        /// handlers stay attached until removed.
        /// </summary>
        public static event EventHandler<ProgressEventArgs> ResetProgressBar;
        public static event EventHandler<ProgressEventArgs> SetProgressValue;
        public static event EventHandler EndProgressBar;
        public static event EventHandler<ProgressEventArgs> SetFooterHeaderText;

        [CatchAllExceptionHandling]
        protected TreeViewItemViewModel(IMainWindow mainWindow, ViewModelTypeEnum viewModelType, TreeViewUserControl treeViewUserControl, TreeViewItemViewModel parent, bool lazyLoadChildren = false) : base(mainWindow, viewModelType)
        {
            _parent = parent;
            TreeViewUserControl = treeViewUserControl;
            // Creates the placeholder only on first use; the private constructor used here skips
            // this code, so there is no recursion.
            DummyChild = DummyChild ?? new TreeViewItemViewModel(mainWindow, viewModelType);
            _children = new ObservableCollection<ITreeViewItemViewModel>();
            // A lone placeholder child gives the node something to expand before any real child
            // exists.
            if (lazyLoadChildren)
            {
                _children.Add(DummyChild);
            }
        }

        private string _foreground = "Black";
        private string _checkBoxBackground = "Black";
        /// <summary>
        /// Called only for the placeholder; it never sets _children, so the placeholder's Children
        /// is null.
        /// </summary>
        private TreeViewItemViewModel(IMainWindow mainWindow, ViewModelTypeEnum viewModelType) : base(mainWindow, viewModelType)
        {

        }

        public ObservableCollection<ITreeViewItemViewModel> Children
        {
            get { return _children; }
        }

        public bool HasDummyChild
        {
            get
            {
                // True only when the sole child is the placeholder; the null check covers the
                // placeholder itself. Example: a lazily built node has Count 1 and Children[0] ==
                // DummyChild, so this stays true until loading runs.
                return Children != null && Children.Count == 1 && Children[0] == DummyChild;
            }
        }

        public virtual bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }

                // Runs even when the value is unchanged; each parent's setter does the same, so
                // expanding a leaf walks up and expands every ancestor.
                if (_isExpanded && _parent != null)
                    _parent.IsExpanded = true;

                // Lazy load the child items, if necessary.
                if (HasDummyChild)
                {
                    // Clearing first keeps loaded children from sitting beside the placeholder and
                    // makes HasDummyChild false, so later sets do not load again.
                    Children.Clear();
                    LoadChildren();
                }
            }
        }

        public virtual bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        public virtual bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (value != _isChecked)
                {
                    _isChecked = value;
                    OnPropertyChanged("IsChecked");
                }

                // Lazy load the child items, if necessary.
                if (HasDummyChild)
                {
                    // Setting the check, to true or false, also forces the lazy load, so the
                    // children exist afterwards.
                    Children.Clear();
                    LoadChildren();
                }
            }
        }

        public virtual int ScheduleNumber
        {
            get { return _scheduleNumber; }
            set
            {
                if (value != _scheduleNumber)
                {
                    _scheduleNumber = value;
                    OnPropertyChanged("ScheduleNumber");
                }
            }
        }

        /// <summary>
        /// The colour is held as a string, starting at "Black"; string != compares by value, so
        /// assigning an equal string raises nothing.
        /// </summary>
        public virtual string Foreground
        {
            get { return _foreground; }
            set
            {
                if (value != _foreground)
                {
                    _foreground = value;
                    OnPropertyChanged("Foreground");
                }
            }
        }

        public virtual string CheckBoxBackground
        {
            get { return _checkBoxBackground; }
            set
            {
                if (value != _checkBoxBackground)
                {
                    _checkBoxBackground = value;
                    OnPropertyChanged("CheckBoxBackground");
                }
            }
        }

        /// <summary>
        /// Empty hook that subclasses override to add the real children; it runs after the
        /// placeholder has been cleared.
        /// </summary>
        protected virtual void LoadChildren()
        {
        }

        public ITreeViewItemViewModel Parent
        {
            get { return _parent; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [CatchAllExceptionHandling]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [CatchAllExceptionHandling]
        protected CheckedCollection<IFileItem, IDirectoryItem> GetCheckedCollection(int key)
        {
            // Returns whatever GetInstance yields for the key and adds no logic of its own.
            var checkedCollection = CheckedCollection<IFileItem, IDirectoryItem>.GetInstance(key);
            return checkedCollection;
        }

        [CatchAllExceptionHandling]
        protected virtual void TaskCompleted(Task obj)
        {

        }

        [CatchAllExceptionHandling]
        protected void DisplayCancelled()
        {
            // Sends the message through the static SetFooterHeaderText event with this node as the
            // sender; Value stays 0.
            OnSetFooterHeaderText(this, "Asynchronous operation cancelled.");
        }

        /// <summary>
        /// Each raiser checks for subscribers first and does nothing when there are none; Value
        /// carries the count and Message stays null.
        /// </summary>
        private static void OnResetProgressBar(TreeViewItemViewModel treeViewItemViewModel, Double count)
        {
            if (ResetProgressBar != null)
            {
                ResetProgressBar(treeViewItemViewModel, new ProgressEventArgs { Value = count });
            }
        }

        /// <summary>
        /// Wraps the static raiser so that a callback taking only a Double reports progress with
        /// this node as the sender.
        /// </summary>
        private void SetProgressValueCallback(Double iteration)
        {
            OnSetProgressValue(this, iteration);
        }

        private static void OnSetProgressValue(TreeViewItemViewModel treeViewItemViewModel, Double iteration)
        {
            if (SetProgressValue != null)
            {
                SetProgressValue(treeViewItemViewModel, new ProgressEventArgs { Value = iteration });
            }
        }

        private static void OnEndProgressBar(TreeViewItemViewModel treeViewItemViewModel)
        {
            if (EndProgressBar != null)
            {
                EndProgressBar(treeViewItemViewModel, EventArgs.Empty);
            }
        }

        private static void OnSetFooterHeaderText(TreeViewItemViewModel treeViewItemViewModel, String message)
        {
            if (SetFooterHeaderText != null)
            {
                SetFooterHeaderText(treeViewItemViewModel, new ProgressEventArgs { Message = message });
            }
        }
    }
}
