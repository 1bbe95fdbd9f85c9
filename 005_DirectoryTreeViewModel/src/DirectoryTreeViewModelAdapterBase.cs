/*
 * Gives a view model the ICheckedItems operations by forwarding each of them to the
 * CheckedCollection registered under the key passed to the constructor. The collection is looked
 * up again on every call rather than held, so the view model works with whichever instance
 * GetInstance returns at that moment. When no collection is found, each call does nothing: IsDirty
 * reports false, the clear and set methods return without effect, and the out lists come back
 * null. Separately, the ResetDirectoryCheckedItems event lets this view model tell listeners to
 * reset their directory check state when OnResetDirectoryCheckedItems is called.
 */
using System;
using System.Collections.Generic;
using DirectoryTreeInterfaces.Interfaces;
using DirectoryViewModelBase.BaseClasses;
using DirectoryViewModelBase.Enums;
using ICLInterface;
using AttributesCodeInjector.AttsException;
using RalvaFen.CheckedDataModel;

namespace DirectoryTreeViewModel
{
	public class DirectoryTreeViewModelAdapterBase : ViewModelBase, ICheckedItems
	{
		public event Action ResetDirectoryCheckedItems;
		/// <summary>
		/// Key that picks which CheckedCollection this view model reads and writes; it is fixed for
		/// the object's lifetime.
		/// </summary>
		private readonly int _checkedCollectionUniqueKeyS;

		public DirectoryTreeViewModelAdapterBase(IMainWindow mainWindow, ViewModelTypeEnum viewModelType,
			int checkedCollectionUniqueKeyS)
			: base(mainWindow, viewModelType)
		{
			_checkedCollectionUniqueKeyS = checkedCollectionUniqueKeyS;
		}

		#region ICheckedItems

		public bool IsDirty
		{
			get
			{
				CheckedCollection<IFileItem, IDirectoryItem> checkedCollection =
					CheckedCollection<IFileItem, IDirectoryItem>.GetInstance(_checkedCollectionUniqueKeyS);

				return checkedCollection != null && checkedCollection.IsDirty;
			}
		}

		public int CheckedCollectionUniqueKey
		{
			get
			{
				return _checkedCollectionUniqueKeyS;
			}
		}

		[CatchAllExceptionHandling]
		public void ClearAllCheckedItems()
		{
			// Check to see if an entry for this class already exists.
			CheckedCollection<IFileItem, IDirectoryItem> checkedCollection =
				CheckedCollection<IFileItem, IDirectoryItem>.GetInstance(_checkedCollectionUniqueKeyS);

			if (checkedCollection != null)
				checkedCollection.ClearAllCheckedItems();
		}

		[CatchAllExceptionHandling]
		public void GetListOfCheckedItems(out List<IFileCheckedItem<IFileItem>> checkedItems)
		{
			// Assigned first so the caller receives null, not an empty list, when no collection
			// exists under the key.
			checkedItems = null;

			CheckedCollection<IFileItem, IDirectoryItem> checkedCollection = CheckedCollection<IFileItem, IDirectoryItem>.GetInstance(_checkedCollectionUniqueKeyS);

			if (checkedCollection != null)
			{
				checkedCollection.GetCheckedItems(out checkedItems);
			}
		}

		/// <summary>
		/// Overload for directory entries; the compiler picks between the two overloads by the
		/// element type of the list variable.
		/// </summary>
		[CatchAllExceptionHandling]
		public void GetListOfCheckedItems(out List<IDirectoryCheckedItem<IDirectoryItem>> checkedItems)
		{
			checkedItems = null;

			CheckedCollection<IFileItem, IDirectoryItem> checkedCollection = CheckedCollection<IFileItem, IDirectoryItem>.GetInstance(_checkedCollectionUniqueKeyS);

			if (checkedCollection != null)
			{
				checkedCollection.GetCheckedItems(out checkedItems);
			}
		}

		[CatchAllExceptionHandling]
		public void SetCheckedItems(List<IFileCheckedItem<IFileItem>> checkedItems)
		{
			CheckedCollection<IFileItem, IDirectoryItem> checkedCollection =
				CheckedCollection<IFileItem, IDirectoryItem>.GetInstance(_checkedCollectionUniqueKeyS);

			if (checkedCollection != null)
			{
				checkedCollection.SetCheckedItems(checkedItems);
			}
		}

		[CatchAllExceptionHandling]
		public void SetCheckedItems(List<IDirectoryCheckedItem<IDirectoryItem>> checkedItems)
		{
			CheckedCollection<IFileItem, IDirectoryItem> checkedCollection =
				CheckedCollection<IFileItem, IDirectoryItem>.GetInstance(_checkedCollectionUniqueKeyS);

			if (checkedCollection != null)
			{
				checkedCollection.SetCheckedItems(checkedItems);
			}
		}

		#endregion

		public void OnResetDirectoryCheckedItems()
		{
			if (ResetDirectoryCheckedItems != null)
				ResetDirectoryCheckedItems();
		}
	}
}
