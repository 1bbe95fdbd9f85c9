namespace RalvaFen.Interfaces
{
    /// <summary>
    /// Node of the folder tree; ticking a folder or setting its schedule number is passed on to
    /// its children.
    /// </summary>
    public interface ITreeViewItemViewModel
    {
        bool IsExpanded { get; set; }
        bool IsChecked { get; set; }
        int ScheduleNumber { get; set; }
    }
}
