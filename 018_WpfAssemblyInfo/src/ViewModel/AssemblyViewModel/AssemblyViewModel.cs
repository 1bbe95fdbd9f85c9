/*
 * Builds the rows the control lists: the given assembly first, or the executing assembly when none
 * is given, then one row per reference that StorageAPI reports for it. Each row copies name, major
 * version and file location into an AssemblyDataModel wrapped in an AssemblyItemViewModel, and the
 * finished list is exposed through Assemblies.
 */
namespace WpfAssemblyInfo.ViewModel.AssemblyViewModel
{
    using AttributesCodeInjector.AttsException;
    using StorageTools;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Reflection;
    using WpfAssemblyInfo.DataModel.AssemblyDataModel;

    public class AssemblyViewModel: ListViewItemViewModel
    {
        public ObservableCollection<AssemblyItemViewModel> Assemblies { get; private set; }

        [CatchAllExceptionHandling]
        public AssemblyViewModel(Assembly projectAssembly)
        {
            var assemblies = new List<AssemblyItemViewModel>();
            if (projectAssembly == null)
            {
                projectAssembly = StorageAPI.GetExecutingAssembly();
            }
            assemblies.Add(new AssemblyItemViewModel(new AssemblyDataModel()
            {
                AssemblyName = projectAssembly.GetName().Name,
                AssemblyVersion = projectAssembly.GetName().Version.Major.ToString(),
                FileLocation = projectAssembly.Location
            }));
            AssemblyName[] assemblyNames;
            StorageAPI.GetReferenceAssemblies(projectAssembly, out assemblyNames);
            // The out call must set assemblyNames to an array, since its Length is read here; an
            // empty array leaves only the main assembly's row.
            if (assemblyNames.Length > 0)
            {
                for (int i = 0; i < assemblyNames.Length; i++)
                {
                    var assembly = StorageAPI.GetAssemblyForAssemblyName(assemblyNames[i]);
                    assemblies.Add(new AssemblyItemViewModel(new AssemblyDataModel()
                    {
                        AssemblyName = assembly.GetName().Name,
                        AssemblyVersion = assembly.GetName().Version.Major.ToString(),
                        FileLocation = assembly.Location
                    }));
                }
            }
            // The list is set once here; showing another assembly means building a new view model.
            Assemblies = new ObservableCollection<AssemblyItemViewModel>(assemblies);
        }

    }
}
