/*
 * Removes local cache entries for deleted cloud items. Each item key is mapped to a ".txt" file
 * under the common application-data "IxroTor\CloudCache" folder, and that file is deleted. The
 * now-empty parent folders are then removed, walking upward until a folder has content or the walk
 * reaches the cache root. The static constructor fixes the root once, and IsInsideCacheFolder
 * checks both the file path and every folder before anything is deleted. Errors from a single file
 * or folder delete are shown and the loop goes on; other errors end the whole batch.
 */
using StorageTools.CloudData;

namespace RalteDor.CloudCache
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    public static class CloudCacheDeleter
    {
        #region Constructors

        static CloudCacheDeleter()
        {
            var commonPath = string.Empty;             
            commonPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // The trailing backslash matters because keys are appended to this path by plain
            // string concatenation.
            CloudCacheLocationPath = commonPath + @"\IxroTor\CloudCache\";
        }

        #endregion

        #region Methods

        public static void DeleteCloudCacheItems(DeleteFileCloudItem[] itemsToDelete)
        {
            if (itemsToDelete == null)
            {
                return;
            }

            if (itemsToDelete.Length == 0)
            {
                return;
            }

            try
            {
                foreach (DeleteFileCloudItem cloudFileItem in itemsToDelete)
                {
                    StorageTools.CloudData.DeleteFileCloudItem cloudKey = cloudFileItem;

                    var keyName = cloudKey.Key;

                    if (string.IsNullOrEmpty(keyName)) continue;

                    // Keeps the part before the first ';' as CloudCacheCreator does, e.g.
                    // "a/b.jpg;17;x" becomes "a/b.jpg".
                    keyName = RemoveEndStringAtDelimeter(keyName, ";".ToCharArray());
                    // Both slash kinds end as backslashes, e.g. "a/b\c.jpg" becomes "a\b\c.jpg".
                    var convertName = keyName.Replace(@"\", "/").Replace("/", @"\");
                    var filePath = CloudCacheLocationPath + convertName;

                    // Worked example: key "a/b.jpg" gives root + "a\b.jpg", then "a\b.jpg.jpg",
                    // then "a\b.jpg.txt". A key with no extension, such as "a/b", gets "" here and
                    // ends as "a\b.txt".
                    var pathExt = Path.GetExtension(filePath);
                    filePath = filePath + pathExt; //become .jpg.jpg
                    filePath = Path.ChangeExtension(filePath, "txt");
                    // Resolving ".." segments first means the check below compares the real
                    // target, so a key that points outside the cache root is skipped.
                    filePath = Path.GetFullPath(filePath);
                    if (!IsInsideCacheFolder(filePath)) continue;
                    DeleteCloudCacheFile(filePath); //the cache file txt

                    var deleteDirPath = Path.GetDirectoryName(filePath); //so we can call the delete
                    if (string.IsNullOrEmpty(deleteDirPath)) continue;
                    if (!Directory.Exists(deleteDirPath)) continue;

                    // The upward walk stops at the cache root, so the root and the folders above it
                    // are kept.
                    var directoryToCheck = deleteDirPath;
                    // A folder is deleted only when it has neither files nor subfolders. The root
                    // itself fails this check because its path lacks the trailing separator, so
                    // the root is kept.
                    while (IsInsideCacheFolder(directoryToCheck))
                    {
                        var subDirFiles = Directory.GetFiles(directoryToCheck);
                        var subDirDirectories = Directory.GetDirectories(directoryToCheck);
                        if (subDirFiles.Length != 0) break;						//This will break and exit since non-empty folder
                        if (subDirDirectories.Length != 0) break;			//This will break and exit since non-empty folder
                        DeleteCloudCacheDirectory(directoryToCheck);

                        // go to next (lower directory level) to check  
                        directoryToCheck = Path.GetDirectoryName(directoryToCheck);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception that reaches here, for example from GetFiles, stops the processing
                // of all remaining items.
                Console.WriteLine(ex);
                MessageBox.Show(ex.Message, "CloudCache iteration Operation", MessageBoxButtons.OK);
            }
        }

        private static bool IsInsideCacheFolder(string fullPath)
        {
            // Adding the trailing separator keeps a sibling folder such as "CloudCacheOld" from
            // counting as inside the cache.
            var basePath = Path.GetFullPath(CloudCacheLocationPath);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Keeps the part before the first delimiter, e.g. "x;y;z" gives "x"; a key with no
        /// delimiter is kept whole.
        /// </summary>
        private static string RemoveEndStringAtDelimeter(string keyName, char[] delimeter)
        {
            return keyName.Split(delimeter, 2)[0];
        }

        static void DeleteCloudCacheDirectory(string directoryPath)
        {
            try
            {

                // The non-recursive overload only removes an empty folder; the caller has already
                // checked that the folder is empty.
                Directory.Delete(directoryPath);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                MessageBox.Show(ex.Message, "File Delete Operation", MessageBoxButtons.OK);
            }
        }

        static void DeleteCloudCacheFile(string filePath)
        {
            try
            {

                File.Delete(filePath);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                MessageBox.Show(ex.Message, "File Delete Operation", MessageBoxButtons.OK);
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Static field initializers run before the static constructor body, so the constructor's
        /// value replaces this empty string.
        /// </summary>
        private static readonly string CloudCacheLocationPath = string.Empty;
        #endregion
    }
}
