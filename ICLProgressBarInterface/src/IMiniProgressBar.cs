namespace ICLProgressBarInterface
{
    /// <summary>
    /// The small progress window that MiniProgressBarAttribute creates on its own UI thread
    /// (TalvaNix.MiniProgressBar implements it).
    /// </summary>
    public interface IMiniProgressBar
    {
        void SetHeaderText(string text);

        void CloseWindow();

        void ShowWindow();

        void HideWindow();
    }
}
