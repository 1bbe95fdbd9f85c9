using System;
using DirectoryTreeInterfaces.Interfaces;
using RalvaFen.CheckedDataModel;
using AttributesCodeInjector.AttsException;

namespace DirectoryTreeViewModel.CloudDataModel.CheckedDataModel
{
    /// <summary>
    /// Represents a directory entry that will be shown inside a list directory control.
    /// </summary>
    public class DirectoryCloudCheckedItem : IDirectoryCheckedItem<IDirectoryItem>
    {
        /// <summary>
        /// Indicates if the item is checked.
        /// </summary>
        public bool IsChecked { get; set; }

        /// <summary>
        /// Provides direct access to the original directory item.
        /// </summary>
        public IDirectoryItem OriginalItem { get; private set; }

        /// <summary>
        /// Name of the Directory.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Full name of the directory.
        /// </summary>
        public string FullName { get; private set; }

        /// <summary>
        /// Schedule Number to assign to the directory.
        /// </summary>
        public int ScheduleNumber { get; set; }

        /// <summary>
        /// Specifies if the <see cref="IsChecked">IsChecked</see> is null or not.
        /// </summary>
        public bool IsIndeterminate { get; set; }

        /// <summary>
        /// Key of the directory in the checked collection, its full name.
        /// </summary>
        public string Path { get { return FullName; } }

        public bool IsFromCollection { get; set; }

        public bool IsUpdatingInternally { get; set; }

        /// <exception cref="ArgumentNullException"><c>ArgumentNullException</c> - When directoryItem is null.</exception>
        [CatchAllExceptionHandling]
        public DirectoryCloudCheckedItem(IDirectoryItem directoryItem)
        {
            // The null check comes before any member access, so a null argument fails here with
            // the parameter name instead of as a NullReferenceException on DirectoryName.
            if (directoryItem == null)
            {
                throw new ArgumentNullException("directoryItem");
            }

            // Name and FullName are copied once at construction and have private setters, so later
            // changes to the wrapped item are not reflected here.
            Name = directoryItem.DirectoryName;
            FullName = directoryItem.FullName;
            OriginalItem = directoryItem;
        }

        /// <summary>
        /// A parameterless instance leaves OriginalItem, Name and FullName null and ScheduleNumber
        /// zero, so callers must not assume they are set.
        /// </summary>
        public DirectoryCloudCheckedItem()
        {
        }
    }
}
