/*
 * Holds a checkable record of one file, copying its name, full path and directory from either a
 * file item or a FileInfo. Path mirrors FullName, and IsChecked, ScheduleNumber and the two flags
 * keep their default values until a caller sets them.
 */
using DirectoryTreeInterfaces.Interfaces;
using AttributesCodeInjector.AttsException;

namespace DirectoryTreeViewModel.DesktopDataModel.CheckedDataModel
{
    public class FileCheckedItem : RalvaFen.CheckedDataModel.IFileCheckedItem<IFileItem>
    {
        #region Properties
        public bool IsChecked { get; set; }
        public IFileItem OriginalItem { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public string DirectoryName { get; set; }
        public int ScheduleNumber { get; set; }
        /// <summary>
        /// Read-only alias with no storage of its own, so assigning FullName changes Path as well.
        /// </summary>
        public string Path { get { return FullName; } }
        public bool IsFromCollection { get; set; }
        public bool IsUpdatingInternally { get; set; }
        #endregion

        #region Constructor
        [CatchAllExceptionHandling]
        public FileCheckedItem(IFileItem fileItem)
        {
            Name = fileItem.FileNameWithExtension;
            FullName = fileItem.FullPathName;
            DirectoryName = fileItem.DirectoryName;
            OriginalItem = fileItem;
        }

        /// <summary>
        /// OriginalItem stays null here and in the parameterless constructor, so code that reads it
        /// must handle those items.
        /// </summary>
        [CatchAllExceptionHandling]
        public FileCheckedItem(System.IO.FileInfo fileInfo)
        {
            Name = fileInfo.Name;
            FullName = fileInfo.FullName;
            DirectoryName = fileInfo.DirectoryName;
        }

        public FileCheckedItem()
        {
        }
        #endregion
    }
}
