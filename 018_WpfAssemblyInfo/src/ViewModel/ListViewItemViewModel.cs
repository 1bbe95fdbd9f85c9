/*
 * Base view model for list items that holds selection and check state and raises PropertyChanged
 * when either changes. Setters compare first, so assigning the current value raises nothing;
 * derived classes may override the properties or OnPropertyChanged.
 */
namespace WpfAssemblyInfo.ViewModel
{
    using AttributesCodeInjector.AttsException;
    using System.ComponentModel;

    /// <summary>
    /// View Model for each Item in the list view
    /// </summary>
    public class ListViewItemViewModel : INotifyPropertyChanged
    {
        #region Data

        bool _isSelected;
        bool _isChecked;

        #endregion 

        #region Construct

        /// <summary>
        /// Protected, so instances come only from derived view models such as AssemblyViewModel.
        /// </summary>
        protected ListViewItemViewModel()
        {
        }
        #endregion 

        #region Interface: IsSelected & IsChecked
        
        public virtual bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    // The name passed must match the property name exactly, or bound views will
                    // not refresh.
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
            }
        }
        #endregion 


        #region INotifyPropertyChanged

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local means a subscriber removed between the null check and
            // the call cannot cause a null delegate call.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;

            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion 
    }
}
