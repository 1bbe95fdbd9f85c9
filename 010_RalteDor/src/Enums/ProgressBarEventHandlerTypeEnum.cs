namespace RalteDor.Enums
{
    /// <summary>
    /// represents the event type when the user clicks the cancel button, 
    /// determining what type of cancel event is initiated
    /// </summary>
    public enum ProgressBarEventHandlerTypeEnum
    {
        /// <summary>
        /// indicates the cancel event is in respect to a backup operation
        /// </summary>
        BackupEventHandler,
        
        /// <summary>
        /// indicates the cancel event is in respect to a restore operation
        /// </summary>
        RestoreEventHandler,
        
        /// <summary>
        /// indicates the cancel event is in respect to a delete/backup operation
        /// </summary>
        DeleteEventHandler,
    }
}
