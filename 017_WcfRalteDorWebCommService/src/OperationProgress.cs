namespace WcfRalteDorWebCommService
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Only [DataMember] fields go over the wire, each under its field name, so renaming one breaks
    /// existing clients.
    /// </summary>
    [DataContract]
    public class OperationProgress
    {
        [DataMember]
        public int PercentDoneForFile;
        [DataMember]
        public int PercentDoneOverall;
        [DataMember]
        public long TotalBytes;
        [DataMember]
        public long CompletedBytes;
        /// <summary>
        /// Deserialization skips this initializer; false holds only because it is the bool default.
        /// </summary>
        [DataMember]
        public bool ErrorOccured = false;
        [DataMember]
        public string ErrorMessageToDisplay;
        [DataMember]
        public int FileIteration;
        [DataMember]
        public int TotalFilesToTransfer;
        [DataMember]
        public string CurrentFile;
        [DataMember]
        public long CurrentPart;        // for streaming files
        [DataMember]
        public long TotalPartsToTransfer; // for streaming files
        [DataMember]
        public bool IsMultiPartOperation; // boolean value to indicate enabling of multiple file or multiple part transfers
    }
}
