/*
 * Selection and check flags for an item shown in a list view.
 */
namespace RalvaFen.Interfaces
{
    public interface IListViewItemViewModel
    {
        bool IsSelected { get; set; }
        bool IsChecked { get; set; }
    }
}
