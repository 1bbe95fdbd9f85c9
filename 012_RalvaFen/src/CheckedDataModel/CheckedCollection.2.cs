namespace RalvaFen.CheckedDataModel
{
    public sealed partial class CheckedCollection<T, TU>
    {
        /// <summary>
        /// Writes a message about the collection to the trace listeners.
        /// </summary>
        private static void Trace(string message)
        {
            System.Diagnostics.Trace.WriteLine(message, "CheckedCollection");
        }
    }
}
