/*
 * Saves a cloud cache metadata object as an XML-serialized file under a cache folder in the
 * machine-wide CommonApplicationData folder, at a path built from the object's FinalKeyName.
 */
using System;
using FileProcessor;
using AttsInjectorHelper;
using SelsaVel.CloudStorage;

namespace SelsaVel.CloudCache
{
    ///<summary>
    ///Initial Cloud Cache directory and file creation.
    ///The caches are stored in C:\ProgramData\IxroTor\CloudCache\
    ///</summary>
  public static class CloudCacheCreator
    {
        private static readonly string CloudCacheLocationPath;

        /// <summary>
        /// The root is resolved once, on first use of the class, and ends with a separator so
        /// relative key paths can be appended directly.
        /// </summary>
        static CloudCacheCreator()
        {
            string sharedDataProgramData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            CloudCacheLocationPath = string.Format(@"{0}\IxroTor\CloudCache\", sharedDataProgramData);
        }

        [MefLogger]
        public static void AddCloudItemsFromCache(ref CloudCacheMetaData cloudCacheMetaData)
        {
            //Set up all folders needed for Image
                var keyName = cloudCacheMetaData.FinalKeyName;
                var seperatorChar = new[] { ';' };
                // Only the part before the first ';' names the file; for key "img/a.jpg;v2" the
                // path is img\a.jpg, giving a.jpg.txt in <root>\img.
                var keyParts = keyName.Split(seperatorChar, 2);
                var relativePath = keyParts[0].Replace("/", "\\");
                var cacheRootFullPath = System.IO.Path.GetFullPath(CloudCacheLocationPath);
                var xmlFilePathToSave = System.IO.Path.GetFullPath(CloudCacheLocationPath + relativePath);
                // Rejects keys such as "..\x" that normalize to a path outside the cache root.
                if (!xmlFilePathToSave.StartsWith(cacheRootFullPath, StringComparison.OrdinalIgnoreCase))
                {
                    throw new ArgumentException("The key name resolves to a location outside the cloud cache folder.");
                }

                var xmlDirectoryToCreate = System.IO.Path.GetDirectoryName(xmlFilePathToSave);
                var fileExt = System.IO.Path.GetExtension(xmlFilePathToSave);
                var fi = System.IO.Path.GetFileNameWithoutExtension(xmlFilePathToSave) + fileExt + ".txt";

                CloudStorageBase.CheckDirectoryExistAndCreate(xmlDirectoryToCreate);
                Processor.SaveXmlSerializedStream(cloudCacheMetaData, fi, xmlDirectoryToCreate);
        }
    }
}
