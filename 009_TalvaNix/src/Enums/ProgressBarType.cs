namespace TalvaNix.Enums
{
    /// <summary>
    /// Selects the indicator layout: two bars or one compact bar.
    /// </summary>
    public enum ProgressBarType
    {
        StandardDualBar = 0,
        MiniSingleBar = 1,
    }
}
