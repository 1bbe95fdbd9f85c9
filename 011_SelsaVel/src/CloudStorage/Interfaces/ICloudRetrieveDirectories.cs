/*
 * Describes one batch of directory names, with a truncation flag and a marker string for
 * continuing the listing.
 */
using System.Runtime.Serialization;

using StorageTools;

using SelsaVel.Enums;

namespace SelsaVel.CloudStorage.Interfaces
{
	public interface ICloudRetrieveDirectories
	{
		[DataMember]
		string[] Directories { get; set; }

		[DataMember]
		bool IsTruncated { get; set; }

		[DataMember]
		string NextMarker { get; set; }
	}
}
