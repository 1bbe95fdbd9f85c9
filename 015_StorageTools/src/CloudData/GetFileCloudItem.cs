using System.Runtime.Serialization;

namespace StorageTools.CloudData
{
    /// <summary>
    /// A file kept in the cloud storage, as listed from it or chosen for a restore or a delete.
    /// Sent between the client and the service as a data contract.
    /// </summary>
    [DataContract]
    public class GetFileCloudItem
    {
        /// <summary>
        /// Gets or sets the file's key in the cloud storage.
        /// </summary>
        [DataMember]
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets full path of the folder the file was backed up from.
        /// </summary>
        [DataMember]
        public string DirectoryName { get; set; }

        /// <summary>
        /// Gets or sets full path the file was backed up from.
        /// </summary>
        [DataMember]
        public string FullName { get; set; }

        /// <summary>
        /// Gets or sets file name with its extension.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets last modified time as the cloud storage reports it.
        /// </summary>
        [DataMember]
        public string LastModified { get; set; }

        /// <summary>
        /// Gets or sets file size in bytes.
        /// </summary>
        [DataMember]
        public long FileSize { get; set; }
    }
}
