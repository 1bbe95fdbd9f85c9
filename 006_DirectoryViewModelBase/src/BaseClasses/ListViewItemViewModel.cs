/*
 * Base view model for items in a list view, holding a selected flag and a checked flag that UI
 * bindings can watch. Each setter stores the new value and raises PropertyChanged with the
 * property's name only when the value really changes. The constructor is protected, so only
 * subclasses can create items.
 */
using System.ComponentModel;
using AttributesCodeInjector.AttsException;
using DirectoryViewModelBase.Enums;
using ICLInterface;
using RalvaFen.Interfaces;

namespace DirectoryViewModelBase.BaseClasses
{
    public class ListViewItemViewModel : ViewModelBase, INotifyPropertyChanged, IListViewItemViewModel
    {
        protected ListViewItemViewModel(IMainWindow mainWindow, ViewModelTypeEnum viewModelType) : base(mainWindow, viewModelType) 
        { 
        }

        private bool _isSelected;
        public virtual bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Equal values are skipped, so setting the same value again notifies no one.
                if (value != _isSelected)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        private bool _isChecked;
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
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        [CatchAllExceptionHandling]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null and nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
