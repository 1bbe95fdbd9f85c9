namespace MEFLoggerInterfaces.Interfaces
{
    /// <summary>
    /// A log file kept open for the length of one operation.
    /// </summary>
    public interface ILoggerStreamWriterType
    {
        /// <param name="fileName">A file name under the logger's log folder, or a full path.</param>
        /// <param name="header">The first line written to the file.</param>
        void StartStreamWriterLogfile(string fileName, string header);

        void EndStreamWriterLogFile();
    }
}
