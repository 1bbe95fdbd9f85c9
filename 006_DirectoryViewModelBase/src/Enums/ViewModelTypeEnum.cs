namespace DirectoryViewModelBase.Enums
{
    /// <summary>
    /// Chooses which kind of screen an entry belongs to; it is set once in the constructor and
    /// never changes.
    /// </summary>
    public enum ViewModelTypeEnum
    {
        DesktopViewModel,
        CloudViewModel
    }
}
