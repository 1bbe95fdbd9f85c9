/*
 * Holds the collection of directory item view models given by the caller and exposes it as
 * Directories.
 */
using System.Collections.ObjectModel;
using DirectoryViewModelBase.BaseClasses;
using DirectoryViewModelBase.Enums;
using ICLInterface;
using AttributesCodeInjector.AttsException;
using RalvaFen.Interfaces.DirectoryViewInterfaces;

namespace DirectoryTreeViewModel.ViewModel.DirectoryViewModel
{
	public sealed class DirectoryViewModel : ViewModelBase, IDirectoryViewModel
	{
		private readonly ObservableCollection<IDirectoryItemViewModel> _directories;

		[CatchAllExceptionHandling]
		public DirectoryViewModel(IMainWindow mainWindow, ViewModelTypeEnum viewModelType, 
			ObservableCollection<IDirectoryItemViewModel> directories)
			: base(mainWindow, viewModelType)
		{
			// The caller's instance is stored, not copied, so items it adds or removes later show
			// up through Directories and raise its change notifications.
			_directories = directories;
		}

		public ObservableCollection<IDirectoryItemViewModel> Directories
		{
			get { return _directories; }
		}
	}
}
