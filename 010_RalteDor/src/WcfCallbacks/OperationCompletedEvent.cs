/*
 * Declares the handler signature for operation-completed events, taking sender and event
 * arguments.
 */
namespace RalteDor.WcfCallbacks
{
    public delegate void OperationCompletedEventHandler(object sender, OperationCompletedEventArgs e);
}
