/*
 * Integer codes for the two adapter kinds, passed to the base constructor.
 */
namespace DirectoryTreeViewModel.Enums
{
    public enum DirectoryTreeViewModelAdapterEnum : int
    {
        Desktop = 1285,
        Cloud = 2378,
    }
}
