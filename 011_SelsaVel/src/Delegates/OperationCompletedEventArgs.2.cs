namespace SelsaVel.Delegates
{
    /// <summary>
    /// Called when all transfers have completed.
    /// </summary>
    public delegate void OperationCompletedEventHandler(object sender, OperationCompletedEventArgs args);
}
