/*
 * Contracts for a checked-item store. File and directory entries wrap an original item with a
 * check state and the Path key. A collection interface reads and replaces the checked lists for
 * files and for directories separately, through overloaded methods, and reports a dirty flag and a
 * unique key.
 */
using System.Collections.Generic;
using DirectoryTreeInterfaces.Interfaces;

namespace RalvaFen.CheckedDataModel
{
    public interface IFileCheckedItem<T>
    {
        bool IsChecked { get; set; }
        T OriginalItem { get; }
        string Name { get; }
        string FullName { get; }
        string DirectoryName { get; }
        int ScheduleNumber { get; set; }
        /// <summary>
        /// Key of the item in the checked collection.
        /// </summary>
        string Path { get; }
        bool IsFromCollection { get; set; }
        bool IsUpdatingInternally { get; set; }
    }

    /// <summary>
    /// The directory counterpart of the file entry adds IsIndeterminate and has no DirectoryName.
    /// </summary>
    public interface IDirectoryCheckedItem<T>
    {
        bool IsChecked { get; set; }
        T OriginalItem { get; }
        string Name { get; }
        string FullName { get; }
        int ScheduleNumber { get; set; }
        bool IsIndeterminate { get; set; }
        string Path { get; }
        bool IsFromCollection { get; set; }
        bool IsUpdatingInternally { get; set; }
    }

    public interface ICheckedItems
    {
        //Properties
        bool IsDirty { get; }

        int CheckedCollectionUniqueKey { get; }

        //Functions
        void ClearAllCheckedItems();
        /// <summary>
        /// The two overloads differ only in the type of the out list, so the type of the caller's
        /// declared variable decides which list gets filled.
        /// </summary>
        void GetListOfCheckedItems(out List<IFileCheckedItem<IFileItem>> checkedItems);
        void GetListOfCheckedItems(out List<IDirectoryCheckedItem<IDirectoryItem>> checkedItems);

        void SetCheckedItems(List<IFileCheckedItem<IFileItem>> checkedItems);
        void SetCheckedItems(List<IDirectoryCheckedItem<IDirectoryItem>> checkedItems);
    }
}
