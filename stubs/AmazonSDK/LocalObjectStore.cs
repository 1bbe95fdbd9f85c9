// Stand-in support, not a type of any outside library: the local folder store behind the cloud
// client stand-ins (Amazon SDK 1.x S3 and SimpleDB, the com.amazon.s3 REST library, the Azure
// StorageClient 1.x). This one file is linked into each stand-in assembly, so every surface keeps
// its buckets/containers, objects and metadata in the same layout.
//
// Layout: <CloudStoreFolder>\<service>\<container>\<hash>.data and <hash>.meta, where <hash> is
// the SHA-256 of the object key (keys may hold '/', ';', ':' and backslashes) and the .meta file
// holds the key itself and the metadata pairs. Multipart uploads are staged in
// <CloudStoreFolder>\<service>\.uploads\<uploadId>\. The root folder is the appSettings value
// CloudStoreFolder, or %TEMP%\CloudStore when that setting is absent. Account names and keys are
// not checked: every account of one service sees the same store.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace LocalCloudStore
{
    /// <summary>
    /// One stored object as read back from the store.
    /// </summary>
    internal sealed class StoredObject
    {
        public string Key { get; set; }

        public long Size { get; set; }

        /// <summary>
        /// The time the content was last written, in UTC.
        /// </summary>
        public DateTime LastModified { get; set; }

        /// <summary>
        /// The metadata pairs in the order they were written; a name may repeat.
        /// </summary>
        public List<KeyValuePair<string, string>> Metadata { get; set; }

        internal string DataPath { get; set; }

        /// <summary>
        /// Writes the content to a file, creating its folder and replacing a file already there.
        /// The progress callback gets the bytes written so far.
        /// </summary>
        public void WriteToFile(string filePath, Action<long> progress)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
            using (var source = new FileStream(DataPath, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var target = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                LocalObjectStore.CopyStream(source, target, long.MaxValue, progress);
            }
        }
    }

    /// <summary>
    /// One page of a listing: the objects, and the common prefixes that the delimiter rolled up.
    /// </summary>
    internal sealed class StoreListing
    {
        public List<StoredObject> Objects { get; set; }

        public List<string> CommonPrefixes { get; set; }

        public bool IsTruncated { get; set; }

        /// <summary>
        /// The last key or prefix of this page when it is truncated; otherwise null.
        /// </summary>
        public string NextMarker { get; set; }
    }

    /// <summary>
    /// Keeps containers, objects and their metadata for one cloud service in a local folder.
    /// Methods return false or null for a missing container or object; each surface turns that
    /// into the error its own library raises.
    /// </summary>
    internal sealed class LocalObjectStore
    {
        #region Fields

        /// <summary>
        /// The appSettings key naming the root folder of all stores.
        /// </summary>
        public const string FolderSettingName = "CloudStoreFolder";

        private const string DataExtension = ".data";
        private const string MetaExtension = ".meta";
        private const string UploadsFolderName = ".uploads";
        private const string UploadInfoFileName = "upload.meta";

        /// <summary>
        /// Guards the swap of content and metadata files; each assembly linking this file has its own.
        /// </summary>
        private static readonly object _sync = new object();

        private readonly string _serviceFolder;
        #endregion

        #region Constructors

        public LocalObjectStore(string serviceName)
        {
            var root = ConfigurationManager.AppSettings[FolderSettingName];
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Path.GetTempPath(), "CloudStore");
            }
            _serviceFolder = Path.Combine(root, serviceName);
        }
        #endregion

        #region Containers

        public bool ContainerExists(string container)
        {
            return Directory.Exists(ContainerFolder(container));
        }

        /// <summary>
        /// Returns true when the container was created, false when it already existed.
        /// </summary>
        public bool CreateContainer(string container)
        {
            lock (_sync)
            {
                var folder = ContainerFolder(container);
                if (Directory.Exists(folder))
                {
                    return false;
                }
                Directory.CreateDirectory(folder);
                return true;
            }
        }

        /// <summary>
        /// Deletes the container with all its objects; false when it does not exist.
        /// </summary>
        public bool DeleteContainer(string container)
        {
            lock (_sync)
            {
                var folder = ContainerFolder(container);
                if (!Directory.Exists(folder))
                {
                    return false;
                }
                Directory.Delete(folder, true);
                return true;
            }
        }
        #endregion

        #region Objects

        /// <summary>
        /// Writes (or replaces) an object. The container must exist. The progress callback gets
        /// the bytes written so far.
        /// </summary>
        public void WriteObject(string container, string key, Stream content, IEnumerable<KeyValuePair<string, string>> metadata, Action<long> progress)
        {
            var dataPath = ObjectPath(container, key, DataExtension);
            var tempPath = dataPath + "." + Guid.NewGuid().ToString("N") + ".tmp";
            using (var target = new FileStream(tempPath, FileMode.CreateNew, FileAccess.Write))
            {
                CopyStream(content, target, long.MaxValue, progress);
            }
            lock (_sync)
            {
                if (File.Exists(dataPath))
                {
                    File.Delete(dataPath);
                }
                File.Move(tempPath, dataPath);
                WriteMetaFile(container, key, metadata);
            }
        }

        /// <summary>
        /// Returns the object's key, size, time and metadata, or null when the container or the
        /// object does not exist.
        /// </summary>
        public StoredObject ReadObject(string container, string key)
        {
            lock (_sync)
            {
                var metaPath = ObjectPath(container, key, MetaExtension);
                return File.Exists(metaPath) ? ReadMetaFile(metaPath) : null;
            }
        }

        /// <summary>
        /// Replaces the metadata of an existing object; false when the object does not exist.
        /// </summary>
        public bool WriteMetadata(string container, string key, IEnumerable<KeyValuePair<string, string>> metadata)
        {
            lock (_sync)
            {
                if (!File.Exists(ObjectPath(container, key, MetaExtension)))
                {
                    return false;
                }
                WriteMetaFile(container, key, metadata);
                return true;
            }
        }

        /// <summary>
        /// Deletes an object; false when the container or the object does not exist.
        /// </summary>
        public bool DeleteObject(string container, string key)
        {
            lock (_sync)
            {
                var metaPath = ObjectPath(container, key, MetaExtension);
                if (!File.Exists(metaPath))
                {
                    return false;
                }
                File.Delete(metaPath);
                File.Delete(ObjectPath(container, key, DataExtension));
                return true;
            }
        }

        /// <summary>
        /// Lists the objects whose keys start with the prefix and sort after the marker, in
        /// ordinal key order. With a delimiter, keys holding the delimiter after the prefix are
        /// rolled up into one common prefix each (up to and including the delimiter). At most
        /// maxKeys objects and prefixes are returned. Null when the container does not exist.
        /// </summary>
        public StoreListing List(string container, string prefix, string delimiter, string marker, int maxKeys)
        {
            var folder = ContainerFolder(container);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            prefix = prefix ?? string.Empty;
            List<StoredObject> objects;
            lock (_sync)
            {
                objects = Directory.GetFiles(folder, "*" + MetaExtension)
                                   .Select(ReadMetaFile)
                                   .Where(o => o.Key.StartsWith(prefix, StringComparison.Ordinal))
                                   .Where(o => marker == null || string.CompareOrdinal(o.Key, marker) > 0)
                                   .OrderBy(o => o.Key, StringComparer.Ordinal)
                                   .ToList();
            }
            var listing = new StoreListing
            {
                Objects = new List<StoredObject>(),
                CommonPrefixes = new List<string>()
            };
            var count = 0;
            foreach (var storedObject in objects)
            {
                string commonPrefix = null;
                if (!string.IsNullOrEmpty(delimiter))
                {
                    var index = storedObject.Key.IndexOf(delimiter, prefix.Length, StringComparison.Ordinal);
                    if (index >= 0)
                    {
                        commonPrefix = storedObject.Key.Substring(0, index + delimiter.Length);
                        // Keys sharing a prefix sort together, so a repeat is always the last one added.
                        if ((listing.CommonPrefixes.Count > 0 && listing.CommonPrefixes[listing.CommonPrefixes.Count - 1] == commonPrefix)
                            || (marker != null && string.CompareOrdinal(commonPrefix, marker) <= 0))
                        {
                            continue;
                        }
                    }
                }
                if (count == maxKeys)
                {
                    listing.IsTruncated = true;
                    break;
                }
                if (commonPrefix != null)
                {
                    listing.CommonPrefixes.Add(commonPrefix);
                    listing.NextMarker = commonPrefix;
                }
                else
                {
                    listing.Objects.Add(storedObject);
                    listing.NextMarker = storedObject.Key;
                }
                count++;
            }
            if (!listing.IsTruncated)
            {
                listing.NextMarker = null;
            }
            return listing;
        }
        #endregion

        #region Multipart uploads

        /// <summary>
        /// Starts a multipart upload and returns its id. The container must exist.
        /// </summary>
        public string CreateUpload(string container, string key, IEnumerable<KeyValuePair<string, string>> metadata)
        {
            var uploadId = Guid.NewGuid().ToString("N");
            var folder = UploadFolder(uploadId);
            Directory.CreateDirectory(folder);
            var lines = new List<string> { Escape(container) };
            lines.AddRange(MetaLines(key, metadata));
            File.WriteAllLines(Path.Combine(folder, UploadInfoFileName), lines.ToArray(), Encoding.UTF8);
            return uploadId;
        }

        public bool UploadExists(string uploadId)
        {
            return File.Exists(Path.Combine(UploadFolder(uploadId), UploadInfoFileName));
        }

        /// <summary>
        /// Stores one part (count bytes at most) of an upload that exists.
        /// </summary>
        public void WritePart(string uploadId, int partNumber, Stream content, long count, Action<long> progress)
        {
            var partPath = Path.Combine(UploadFolder(uploadId), partNumber.ToString("D5"));
            using (var target = new FileStream(partPath, FileMode.Create, FileAccess.Write))
            {
                CopyStream(content, target, count, progress);
            }
        }

        /// <summary>
        /// Joins the named parts, in the order given, into the upload's object and drops the
        /// upload. False when the upload or one of the parts does not exist.
        /// </summary>
        public bool CompleteUpload(string uploadId, IEnumerable<int> partNumbers)
        {
            var folder = UploadFolder(uploadId);
            var infoPath = Path.Combine(folder, UploadInfoFileName);
            var partPaths = partNumbers.Select(n => Path.Combine(folder, n.ToString("D5"))).ToList();
            if (!File.Exists(infoPath) || partPaths.Any(p => !File.Exists(p)))
            {
                return false;
            }
            var lines = File.ReadAllLines(infoPath, Encoding.UTF8);
            var container = Unescape(lines[0]);
            var upload = ParseMetaLines(lines.Skip(1).ToArray());
            using (var joined = new FileStream(Path.Combine(folder, "joined"), FileMode.Create, FileAccess.ReadWrite))
            {
                foreach (var partPath in partPaths)
                {
                    using (var part = File.OpenRead(partPath))
                    {
                        part.CopyTo(joined);
                    }
                }
                joined.Position = 0;
                WriteObject(container, upload.Key, joined, upload.Metadata, null);
            }
            Directory.Delete(folder, true);
            return true;
        }

        /// <summary>
        /// Drops an upload and its parts; false when it does not exist.
        /// </summary>
        public bool AbortUpload(string uploadId)
        {
            var folder = UploadFolder(uploadId);
            if (!Directory.Exists(folder))
            {
                return false;
            }
            Directory.Delete(folder, true);
            return true;
        }
        #endregion

        #region Helpers

        private string ContainerFolder(string container)
        {
            if (string.IsNullOrEmpty(container))
            {
                throw new ArgumentNullException("container");
            }
            var name = new StringBuilder();
            foreach (var b in Encoding.UTF8.GetBytes(container))
            {
                var c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_')
                {
                    name.Append(c);
                }
                else
                {
                    name.Append('%').Append(b.ToString("X2"));
                }
            }
            return Path.Combine(_serviceFolder, name.ToString());
        }

        private string ObjectPath(string container, string key, string extension)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
                var name = string.Concat(hash.Select(b => b.ToString("x2")));
                return Path.Combine(ContainerFolder(container), name + extension);
            }
        }

        private string UploadFolder(string uploadId)
        {
            return Path.Combine(Path.Combine(_serviceFolder, UploadsFolderName), uploadId);
        }

        private void WriteMetaFile(string container, string key, IEnumerable<KeyValuePair<string, string>> metadata)
        {
            File.WriteAllLines(ObjectPath(container, key, MetaExtension), MetaLines(key, metadata).ToArray(), Encoding.UTF8);
        }

        private static StoredObject ReadMetaFile(string metaPath)
        {
            var storedObject = ParseMetaLines(File.ReadAllLines(metaPath, Encoding.UTF8));
            var data = new FileInfo(Path.ChangeExtension(metaPath, DataExtension));
            storedObject.DataPath = data.FullName;
            storedObject.Size = data.Length;
            storedObject.LastModified = data.LastWriteTimeUtc;
            return storedObject;
        }

        private static IEnumerable<string> MetaLines(string key, IEnumerable<KeyValuePair<string, string>> metadata)
        {
            yield return Escape(key);
            if (metadata == null)
            {
                yield break;
            }
            foreach (var pair in metadata)
            {
                yield return Escape(pair.Key) + "=" + Escape(pair.Value);
            }
        }

        private static StoredObject ParseMetaLines(string[] lines)
        {
            var storedObject = new StoredObject
            {
                Key = Unescape(lines[0]),
                Metadata = new List<KeyValuePair<string, string>>()
            };
            foreach (var line in lines.Skip(1))
            {
                var split = line.IndexOf('=');
                storedObject.Metadata.Add(new KeyValuePair<string, string>(Unescape(line.Substring(0, split)), Unescape(line.Substring(split + 1))));
            }
            return storedObject;
        }

        private static string Escape(string text)
        {
            return Uri.EscapeDataString(text ?? string.Empty);
        }

        private static string Unescape(string text)
        {
            return Uri.UnescapeDataString(text);
        }

        internal static void CopyStream(Stream source, Stream target, long count, Action<long> progress)
        {
            var buffer = new byte[81920];
            long copied = 0;
            int read;
            while (copied < count && (read = source.Read(buffer, 0, (int)Math.Min(buffer.Length, count - copied))) > 0)
            {
                target.Write(buffer, 0, read);
                copied += read;
                if (progress != null)
                {
                    progress(copied);
                }
            }
        }
        #endregion
    }
}
