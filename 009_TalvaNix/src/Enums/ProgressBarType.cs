namespace TalvaNix.Enums
{
    /// <summary>
    /// Selects the indicator layout: two bars or one compact bar.
    /// </summary>
    public enum ProgressBarType
    {
        StandardDualBar = 0,
        MiniSingleBar = 1,
        /// <summary>
        /// The layouts the client's windows ask for; Small shows the compact bar and the others
        /// the two bars.
        /// </summary>
        StandAlone,
        ImageUploading,
        ProgressDialog,
        IndeterminateProgress,
        Marquee,
        Small,
    }
}
