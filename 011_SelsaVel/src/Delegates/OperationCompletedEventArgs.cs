/*
 * Reports a batch operation's outcome: cancellation, overall result, and failed versus total
 * counts.
 */
namespace SelsaVel.Delegates
{
    using System;

    public class OperationCompletedEventArgs : EventArgs
    {
        public bool Cancelled;
        public int FailedCount;
        public bool Result;
        public int TotalCount;
    }
}
