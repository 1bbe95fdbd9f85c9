/*
 * Wraps a desktop directory as a checkable entry whose name and full path come either from an
 * IDirectoryItem, which is also kept as OriginalItem, or from a DirectoryInfo; all properties have
 * public setters, so callers may also fill them after using the parameterless constructor.
 */
using System.IO;
using RalvaFen.CheckedDataModel;
using DirectoryTreeInterfaces.Interfaces;
using AttributesCodeInjector.AttsException;

namespace DirectoryTreeViewModel.DesktopDataModel.CheckedDataModel
{
	public class DirectoryCheckedItem : IDirectoryCheckedItem<IDirectoryItem>
	{
		#region Implementation of IDirectoryCheckedItem<T>

		public bool IsChecked
		{
			get; set;
		}

		public IDirectoryItem OriginalItem
		{
			get; set;
		}

		public string Name
		{
			get; set;
		}

		public string FullName
		{
			get; set;
		}

		public int ScheduleNumber
		{
			get; set;
		}

		public bool IsIndeterminate
		{
			get; set;
		}

		public string Path
		{
			get { return FullName; }
		}

		public bool IsFromCollection
		{
			get; set;
		}

		public bool IsUpdatingInternally
		{
			get; set;
		}

		#endregion

		#region ctor

		[CatchAllExceptionHandling]
		public DirectoryCheckedItem(IDirectoryItem directoryItem)
		{
			Name = directoryItem.DirectoryName;
			FullName = directoryItem.FullName;
			OriginalItem = directoryItem;
		}

		[CatchAllExceptionHandling]
		public DirectoryCheckedItem(DirectoryInfo directoryInfo)
		{
			// No OriginalItem is set here, so it stays null for entries built from a
			// DirectoryInfo.
			Name = directoryInfo.Name;
			FullName = directoryInfo.FullName;
		}

		public DirectoryCheckedItem()
		{
		}

		#endregion

	}
}
