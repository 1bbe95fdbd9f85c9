namespace RalvaFen.CheckedDataModel
{
    /// <summary>
    /// Checked entry the collection creates itself for a file path it does not hold yet.
    /// </summary>
    public class FileCheckedItem<T> : IFileCheckedItem<T>
    {
        public bool IsChecked { get; set; }
        public T OriginalItem { get; set; }
        public string Name { get; private set; }
        public string FullName { get { return Path; } }
        public string DirectoryName { get { return System.IO.Path.GetDirectoryName(Path); } }
        public int ScheduleNumber { get; set; }
        public string Path { get; private set; }
        public bool IsFromCollection { get; set; }
        public bool IsUpdatingInternally { get; set; }

        public FileCheckedItem(string name, string path)
        {
            Name = name;
            Path = path;
        }
    }
}
