using System.Runtime.Serialization;

namespace StorageTools.BackupData
{
    /// <summary>
    /// A file chosen for backup. Sent between the client and the service as a data contract and
    /// saved as XML inside a BackupList.
    /// </summary>
    [DataContract]
    public class FileBackupItem
    {
        /// <summary>
        /// Gets or sets full path to the file.
        /// </summary>
        [DataMember]
        public string FullName { get; set; }

        /// <summary>
        /// Gets or sets full path to the folder holding the file.
        /// </summary>
        [DataMember]
        public string DirectoryName { get; set; }

        /// <summary>
        /// Gets or sets file name with its extension.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the number of the backup schedule the file belongs to.
        /// </summary>
        [DataMember]
        public int ScheduleNumber { get; set; }

        /// <summary>
        /// Full path to the file, so a list of items shows the paths.
        /// </summary>
        public override string ToString()
        {
            return FullName;
        }
    }
}
