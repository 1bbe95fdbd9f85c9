namespace RalvaFen.CheckedDataModel
{
    /// <summary>
    /// Checked entry the collection creates itself for a folder path it does not hold yet.
    /// </summary>
    public class DirectoryCheckedItem<TU> : IDirectoryCheckedItem<TU>
    {
        public bool IsChecked { get; set; }
        public TU OriginalItem { get; set; }
        public string Name { get; private set; }
        public string FullName { get { return Path; } }
        public int ScheduleNumber { get; set; }
        public bool IsIndeterminate { get; set; }
        public string Path { get; private set; }
        public bool IsFromCollection { get; set; }
        public bool IsUpdatingInternally { get; set; }

        public DirectoryCheckedItem(string name, string path)
        {
            Name = name;
            Path = path;
        }
    }
}
