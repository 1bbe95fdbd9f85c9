namespace AttributesCodeInjector.AttsException
{
    /// <summary>
    /// Whether an exception handling aspect writes the exceptions it handles to the event log.
    /// </summary>
    public enum LoggingLevel
    {
        Enabled,
        Disabled
    }

    /// <summary>
    /// How an aspect writes its own log file.
    /// </summary>
    public enum LogMode
    {
        TextAppend
    }

    /// <summary>
    /// The level of a line in an aspect's own log file.
    /// </summary>
    public enum LogLevel
    {
        InfoLevel,
        ErrorLevel
    }
}
