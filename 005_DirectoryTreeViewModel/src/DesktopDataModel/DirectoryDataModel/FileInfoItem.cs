using System;
using System.IO;
using DirectoryTreeInterfaces.Interfaces;
using AttributesCodeInjector.AttsException;
using DirectoryTreeViewModel.Enums;
using RalvaFen.Interfaces.DirectoryViewInterfaces;

namespace DirectoryTreeViewModel.DesktopDataModel.DirectoryDataModel
{
    /// <summary>
    /// Wraps a local FileInfo for display. Each property reads the FileInfo when called, and a null
    /// FileInfo gives empty strings, zero size and the current time instead of throwing.
    /// </summary>
    public class FileInfoItem : IFileItem
    {
        /// <summary>
        /// Only the extension and the folder name are copied from the FileInfo; the other
        /// properties read it on each call.
        /// </summary>
        private readonly FileInfo _fileInfo;
        private readonly string _fileName;
        private readonly string _fileExtension;
        private readonly string _fullPathName;
        private readonly string _directoryName;
        private readonly long _fileSize;
        private readonly string _fileLastModified;

        /// <summary>
        /// Returns type FileInfo, which is the FileInfo associated with this object.
        /// </summary>
        public FileInfo FileInfo { get { return _fileInfo; } }

        /// <summary>
        /// Returns just the file name; no ext.
        /// </summary>
        [CatchAllExceptionHandling]
        public string FileName
        {
            get
            {
                // A null FileInfo passes String.Empty here, so the result is an empty string, not
                // null.
                return System.IO.Path.GetFileNameWithoutExtension(FileInfo != null ? FileInfo.FullName : String.Empty);              
            }
        }

        /// <summary>
        /// Returns a File Name (with the extension) regardless if its a Local or Cloud file.
        /// </summary>
        public string FileNameWithExtension { get { return _fileInfo != null ? (FileName + _fileInfo.Extension) : String.Empty; } }

        /// <summary>
        /// Returns a Full Path Name regardless if its a Local or Cloud file.
        /// </summary>
        [CatchAllExceptionHandling]
        public string FullPathName
        {
            // FullName is read on every call, not held as a copy.
            get { return FileInfo != null ? (FileInfo.FullName) : String.Empty; }
        }

        /// <summary>
        /// Returns a File Size regardless if its a Local or Cloud file.
        /// </summary>
        public long FileSize { get { return _fileInfo != null ? _fileInfo.Length : 0; } }

        /// <summary>
        /// This is a key that is used for the Cloud sorting for the event that
        /// the directory has sub folders (picutures).
        /// </summary>
        public string CloudKey { get; private set; }
        
        /// <summary>
        /// Returns an File Extension, regardless if its a Local or Cloud file.
        /// </summary>
        public string FileExtension { get { return _fileExtension; } }

        /// <summary>
        /// Returns a Directory Name, regardless if its a Local or Cloud file.
        /// This is most likely the File Parent.
        /// </summary>
        public string DirectoryName { get { return _directoryName; } }

        /// <summary>
        /// Returns the File's Last Modified regardless if its a Local or Cloud file.
        /// </summary>
        public DateTime FileLastModified { get { return _fileInfo != null ?_fileInfo.LastWriteTime :  DateTime.Now; } }

        /// <summary>
        /// <para>This is a flag for the UI.  When we read in the Local Directory
        /// look up against the Cloud Directory for the same operations, we lookup
        /// based off the key which is the name of the file, but we don't want
        /// to add that to the ObservableCollection, otherwise the UI would have duplicate
        /// entries.  So this flag is just to bypass updating the UI.</para>
        /// </summary>
        public bool DeletedOnCloud { get; set; }

        /// <summary>
        /// Get or Set the Parent for this FileInfoItem.
        /// </summary>
        public IFileItemViewModel Parent { get; set; }

        [CatchAllExceptionHandling]
        public FileInfoItem(FileInfo fileInfo)
        {
            _fileInfo = fileInfo;
            _fileExtension = fileInfo != null ? fileInfo.Extension : String.Empty;
            _directoryName = fileInfo != null ? fileInfo.DirectoryName : String.Empty;
        }
    }
}
