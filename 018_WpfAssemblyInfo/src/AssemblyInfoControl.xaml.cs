/*
 * Code-behind for a user control whose list box shows assembly details. The constructor binds the
 * list to a view model built with no assembly, which falls back to the executing assembly. Setting
 * ProjectAssembly rebuilds that view model for the new assembly.
 */
namespace WpfAssemblyInfo
{
    using AttributesCodeInjector.AttsException;
    using System.Reflection;
    using System.Windows.Controls;
    using WpfAssemblyInfo.ViewModel.AssemblyViewModel;


    /// <summary>
    /// Interaction logic for AssemblyInfoControl.xaml
    /// </summary>
    public partial class AssemblyInfoControl : UserControl
    {
        private Assembly _projectAssembly;
        public Assembly ProjectAssembly
        {
            get
            {
                return _projectAssembly;
            }

            set
            {
                // A fresh view model is built on every set, even for the same value; setting null
                // falls back to the executing assembly again.
                lbAssemblyInfo.DataContext = new AssemblyViewModel(value);
                _projectAssembly = value;
            }
        }


        [CatchAllExceptionHandling]
        public AssemblyInfoControl()
        {


            InitializeComponent();
            lbAssemblyInfo.DataContext = new AssemblyViewModel(ProjectAssembly);

        }
    }
}
