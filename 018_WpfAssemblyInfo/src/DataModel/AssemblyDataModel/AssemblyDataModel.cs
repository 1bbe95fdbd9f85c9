/*
 * Holds one assembly's name, version text and file location as plain settable strings.
 */
namespace WpfAssemblyInfo.DataModel.AssemblyDataModel
{
    public class AssemblyDataModel
    {
        public string AssemblyName { get; set; }
        public string AssemblyVersion { get; set; }
        public string FileLocation { get; set; }

    }
}
