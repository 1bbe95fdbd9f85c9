namespace DirCloudTreeViewModel.Interfaces
{
    /// <summary>
    /// Marks a folder item that stands for a folder in cloud storage.
    /// </summary>
    public interface IDirectoryCloudItem
    {
    }
}
