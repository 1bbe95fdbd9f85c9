/*
 * Describes one file stored under a cloud key as an IFileItem. The constructor captures every
 * value, and the getters return them unchanged. There is no local file behind it, so FileInfo is
 * always null. The modification time is kept as text and turned into a DateTime each time it is
 * read. Parent and DeletedOnCloud are the only values callers can change after construction.
 */
using System;
using AttributesCodeInjector.AttsException;
using DirectoryTreeInterfaces;
using DirectoryTreeInterfaces.Interfaces;
using RalvaFen.Interfaces.DirectoryViewInterfaces;

namespace DirectoryTreeViewModel.CloudDataModel.DirectoryDataModel
{
    public class FileCloudItem : IFileItem
    {
        #region Constructor
        [CatchAllExceptionHandling]
        public FileCloudItem(string cloudKey,
            string fileName,
            string fullPathName,
            string directoryName,
            string fileExtension,
            Int64 fileSize,
            string fileLastModified)
        {
            CloudKey = cloudKey;

            _fileName = fileName;

            _fileExtension = fileExtension;

            _fullPathName = fullPathName;

            _directoryName = directoryName;

            _fileSize = fileSize;

            _fileLastModified = fileLastModified;
        }
        #endregion

        #region Interface Implementation
        public System.IO.FileInfo FileInfo
        {
            // Always null, so callers must read size, names and dates from the other properties
            // instead of a FileInfo.
            get { return null; }
        }

        private readonly string _fileName;

        public string FileName
        {
            get { return _fileName; }
        }

        public string FileNameWithExtension
        {
            // Plain concatenation with no separator, so the stored extension must carry its own
            // dot, e.g. "report" + ".txt" gives "report.txt".
            get { return FileName + FileExtension; }
        }

        private readonly string _fileExtension;

        private readonly string _fullPathName;
        public string FullPathName
        {
            get { return _fullPathName; }
        }

        private readonly Int64 _fileSize;
        public Int64 FileSize
        {
            get { return _fileSize; }
        }

        /// <summary>
        /// Only the constructor assigns this, because the setter is private.
        /// </summary>
        public string CloudKey { get; private set; }

        public string FileExtension
        {
            get { return _fileExtension; }
        }

        private readonly string _directoryName;

        public string DirectoryName
        {
            get { return _directoryName; }
        }

        private readonly string _fileLastModified;
        public DateTime FileLastModified
        {
            get
            {
                // Parsed again on every read with Convert.ToDateTime, which uses the current
                // culture. A null or empty string yields DateTime.MinValue, and text that does not
                // parse throws FormatException.
                return !string.IsNullOrEmpty(_fileLastModified)
                    ? Convert.ToDateTime(_fileLastModified)
                    : new DateTime();
            }
        }

        public bool DeletedOnCloud { get; set; }

        public IFileItemViewModel Parent { get; set; }
        #endregion

    }
}
