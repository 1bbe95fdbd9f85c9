namespace AttsInjectorHelper
{
    /// <summary>
    /// A preset for MefLoggerAttribute; StandardVERBOSE logs entry, exit, success and exceptions.
    /// </summary>
    public enum Category
    {
        StandardVERBOSE
    }
}
