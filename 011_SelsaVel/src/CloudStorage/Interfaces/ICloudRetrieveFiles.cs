/*
 * Describes one batch of file items as GetFileCloudItem entries, with a truncation flag and a
 * marker string for continuing the listing.
 */
using System.Runtime.Serialization;

using StorageTools;
using StorageTools.CloudData;

using SelsaVel.Enums;

namespace SelsaVel.CloudStorage.Interfaces
{
    public interface ICloudRetrieveFiles
    {
        [DataMember]
        GetFileCloudItem[] Files { get; set; }

        [DataMember]
        bool IsTruncated { get; set; }

        [DataMember]
        string NextMarker { get; set; }
    }
}
