/*
 * Wraps one AssemblyDataModel as read-only strings for list binding. Each getter returns an empty
 * string when no model was supplied, so a null model shows blank fields instead of throwing.
 */
namespace WpfAssemblyInfo.ViewModel.AssemblyViewModel
{
    using AttributesCodeInjector.AttsException;
    using StorageTools;
    using WpfAssemblyInfo.DataModel.AssemblyDataModel;

    public class AssemblyItemViewModel
    {
        /// <summary>
        /// Set once in the constructor and never replaced; it may be null, which every getter
        /// checks first.
        /// </summary>
        private readonly AssemblyDataModel _assemblyDataModel;

        public string AssemblyName
        {
            get
            {
                // Only a missing model becomes empty text; a model whose own property is null
                // still returns null.
                if (_assemblyDataModel == null)
                {
                    return string.Empty;
                }
                return _assemblyDataModel.AssemblyName;
            }
        }

        public string AssemblyVersion
        {
            get
            {
                if (_assemblyDataModel == null)
                {
                    return string.Empty;
                }
                return _assemblyDataModel.AssemblyVersion;
            }
        }

        public string FileLocation
        {
            get
            {
                if (_assemblyDataModel == null)
                {
                    return string.Empty;
                }
                return _assemblyDataModel.FileLocation;
            }
        }

        [CatchAllExceptionHandling]
        public AssemblyItemViewModel(AssemblyDataModel assemblyDataModel)
        {
            _assemblyDataModel = assemblyDataModel;

        }
    }
}
