using System.Runtime.Serialization;

namespace StorageTools.CloudData
{
    /// <summary>
    /// The outcome for one file of a delete or a restore in the cloud storage. Sent from the
    /// service to the client as a data contract.
    /// </summary>
    [DataContract]
    public class DeleteFileCloudItem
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
        /// Gets or sets bool that indicates whether the file was deleted (false when it was
        /// already gone).
        /// </summary>
        [DataMember]
        public bool WasDeleted { get; set; }
    }
}
