namespace RalteDor.OSHelper.Enums{

    /// <summary>
    /// All of the windows OS types available
    /// </summary>
    public enum OperatingSystemTypeEnum{
        /// <summary>
        /// Members are not in release order, so never compare values with less-than or
        /// greater-than.
        /// </summary>
        Windows95,
        WindowsMe,
        Windows98Se,
        Windows98,
        WindowsNt351,
        WindowsNt4,
        Windows2000,
        WindowsXp,
        WindowsVista,
        Windows7
    }
}
