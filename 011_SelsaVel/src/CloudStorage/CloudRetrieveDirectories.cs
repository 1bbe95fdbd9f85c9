using System.Runtime.Serialization;
using SelsaVel.CloudStorage.Interfaces;

namespace SelsaVel.CloudStorage
{
    /// <summary>
    ///     A class to get a collection of cloud directories that are in the storage services container
    /// </summary>
    [DataContract]
    public class CloudRetrieveDirectories : ICloudRetrieveDirectories
    {
        /// <summary>
        /// Directories, IsTruncated and NextMarker together describe one page of a listing, so they
        /// are set as a group.
        /// </summary>
        private string[] _directories;
        /// <summary>
        /// True when the listing holds more entries than this page returned.
        /// </summary>
        private bool _isTruncated;
        /// <summary>
        /// Passed back to fetch the page after this one; only meaningful when IsTruncated is true.
        /// </summary>
        private string _nextMarker;

        /// <summary>
        ///     The ICloudRetrieveDirectories interface implementation
        /// </summary>
        [DataMember]
        public string[] Directories
        {
            get
            {
                string[] retVal = _directories;
                return retVal;
            }
            set
            {
                _directories = value;
            }
        }

        /// <summary>
        ///     The ICloudRetrieveDirectories interface implementation
        /// </summary>
        [DataMember]
        public bool IsTruncated
        {
            get
            {
                bool retVal = _isTruncated;
                return retVal;
            }

            set
            {
                _isTruncated = value;
            }
        }

        /// <summary>
        ///     The ICloudRetrieveDirectories interface implementation
        /// </summary>
        [DataMember]
        public string NextMarker
        {
            get
            {
                string retVal = _nextMarker;
                return retVal;
            }

            set
            {
                _nextMarker = value;
            }
        }
    }
}
