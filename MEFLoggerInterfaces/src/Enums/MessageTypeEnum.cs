namespace MEFLoggerInterfaces.Enums
{
    /// <summary>
    /// The kind of a logged item. Information and Informational are both used by the callers and
    /// are logged alike.
    /// </summary>
    public enum MessageTypeEnum
    {
        Normal,
        Information,
        Informational,
        Warning,
        Error
    }
}
