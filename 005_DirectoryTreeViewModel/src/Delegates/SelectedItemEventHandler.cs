namespace DirectoryTreeViewModel.Delegates
{
    /// <summary>
    /// Handler for when a drive or folder item has been selected.
    /// </summary>
    public delegate void SelectedItemEventHandler(object sender, SelectedItemEventArgs e);
}
