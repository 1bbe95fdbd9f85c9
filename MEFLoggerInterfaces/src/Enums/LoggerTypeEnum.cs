namespace MEFLoggerInterfaces.Enums
{
    /// <summary>
    /// Where a logged item goes.
    /// </summary>
    public enum LoggerTypeEnum
    {
        /// <summary>
        /// Cloud operations: the open stream writer log file, and the trace listeners.
        /// </summary>
        Cloud,

        /// <summary>
        /// The backup program's own items: the open stream writer log file, and the trace listeners.
        /// </summary>
        MiroVel,

        /// <summary>
        /// The Windows event log.
        /// </summary>
        WinEventCopyRightAccountsLogSource,

        /// <summary>
        /// The trace listeners only (the WCF trace listener feeds the client's log window).
        /// </summary>
        LogTraceCategoryToDebugListeners
    }
}
