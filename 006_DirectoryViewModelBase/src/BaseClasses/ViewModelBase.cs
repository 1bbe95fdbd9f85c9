/*
 * Shared base holding the owning main window and the view model type, both set once in the
 * constructor and read-only outside it.
 */
using DirectoryViewModelBase.Enums;
using ICLInterface;

namespace DirectoryViewModelBase.BaseClasses
{
    public abstract class ViewModelBase
    {
        public virtual IMainWindow MainWindowParent { get; private set; }

        public ViewModelTypeEnum ViewModelType { get; private set; }

        protected ViewModelBase(IMainWindow mainWindow, ViewModelTypeEnum viewModelType) 
        {
            MainWindowParent = mainWindow;
            ViewModelType = viewModelType;
        }
    }
}
