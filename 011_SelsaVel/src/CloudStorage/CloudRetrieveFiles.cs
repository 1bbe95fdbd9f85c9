using System.Runtime.Serialization;
using SelsaVel.CloudStorage.Interfaces;
using StorageTools.CloudData;

namespace SelsaVel.CloudStorage
{
    /// <summary>
    ///     A class to get a collection of cloud files that are in the Amazon storage services container
    /// </summary>
    [DataContract]
    public class CloudRetrieveFiles : ICloudRetrieveFiles
    {
        /// <summary>
        /// Files, IsTruncated and NextMarker together describe one page of a listing, so they are
        /// set as a group.
        /// </summary>
        private GetFileCloudItem[] _getFilesCloudItems;
        /// <summary>
        /// True when the listing holds more entries than this page returned.
        /// </summary>
        private bool _isTruncated;
        /// <summary>
        /// Passed back to fetch the page after this one; only meaningful when IsTruncated is true.
        /// </summary>
        private string _nextMarker;

        /// <summary>
        ///     The ICloudRetrieveFiles interface implementation
        /// </summary>
        [DataMember]
        public GetFileCloudItem[] Files
        {
            get
            {
                GetFileCloudItem[] retVal = _getFilesCloudItems;
                return retVal;
            }
            set
            {
                _getFilesCloudItems = value;
            }
        }

        /// <summary>
        ///     The ICloudRetrieveFiles interface implementation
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
        ///     The ICloudRetrieveFiles interface implementation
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
