/*
 * Wraps a cloud file item as a checkable entry: the name, full path and directory name are copied
 * once from the wrapped item, which is kept as OriginalItem, while check state, schedule number
 * and the two flags are left for callers to set.
 */
using System;
using RalvaFen.CheckedDataModel;
using DirectoryTreeInterfaces.Interfaces;
using AttributesCodeInjector.AttsException;

namespace DirectoryTreeViewModel.CloudDataModel.CheckedDataModel
{
	public class FileCloudCheckedItem : IFileCheckedItem<IFileItem>
	{
		#region Implementation of IFileCheckedItem<T>

		public bool IsChecked
		{
			get; set;
		}

		public IFileItem OriginalItem
		{
			get; private set;
		}

		public string Name
		{
			get; private set;
		}

		public string FullName
		{
			get; private set;
		}

		public string DirectoryName
		{
			get; private set;
		}

		public int ScheduleNumber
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
		public FileCloudCheckedItem(IFileItem fileCloudItem)
		{
			// A null item is rejected before anything is copied.
			if (fileCloudItem == null)
				throw new ArgumentNullException("fileCloudItem");

			Name = fileCloudItem.FileName;
			FullName = fileCloudItem.FullPathName;
			DirectoryName = fileCloudItem.DirectoryName;
			OriginalItem = fileCloudItem;
		}

		public FileCloudCheckedItem()
		{
		}

		#endregion

	}
}
