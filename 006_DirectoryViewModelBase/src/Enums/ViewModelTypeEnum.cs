namespace DirectoryViewModelBase.Enums
{
    /// <summary>
    /// Chooses which kind of screen an entry belongs to; it is set once in the constructor and
    /// never changes.
    /// </summary>
    public enum ViewModelTypeEnum
    {
        DesktopViewModel,
        CloudViewModel,
        /// <summary>
        /// The local-disk tree; its adapter is registered in Unity under this name.
        /// </summary>
        Desktop,
        /// <summary>
        /// The cloud tree; its adapter is registered in Unity under this name.
        /// </summary>
        DirectoryCloudTree,
        /// <summary>
        /// The drive list of the backup-now window.
        /// </summary>
        FileAreaViewModel
    }
}
