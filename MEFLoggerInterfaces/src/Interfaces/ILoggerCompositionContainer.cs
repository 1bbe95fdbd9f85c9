namespace MEFLoggerInterfaces.Interfaces
{
    /// <summary>
    /// Holds the MEF composition that supplies the logger; the implementation is IDisposable.
    /// </summary>
    public interface ILoggerCompositionContainer
    {
        ILogger Logger { get; }
    }
}
