using System.Runtime.Serialization;

namespace StorageTools.BackupData
{
    /// <summary>
    /// A folder chosen for backup, whole (checked) or in part (indeterminate). Sent between the
    /// client and the service as a data contract and saved as XML inside a BackupList.
    /// </summary>
    [DataContract]
    public class DirectoryBackupItem
    {
        /// <summary>
        /// Gets or sets full path to the folder.
        /// </summary>
        [DataMember]
        public string FullName { get; set; }

        /// <summary>
        /// Gets or sets folder name.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the number of the backup schedule the folder belongs to.
        /// </summary>
        [DataMember]
        public int ScheduleNumber { get; set; }

        /// <summary>
        /// Gets or sets bool that indicates whether only part of the folder is chosen.
        /// </summary>
        [DataMember]
        public bool IsIndeterminate { get; set; }
    }
}
