/*
 * Shows an About window for a given assembly: it fills in a fixed edition label and a picture from
 * the project resources, blanks the license fields, and hands the assembly to an embedded info
 * control through a write-only property.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using AttributesCodeInjector.AttsException;
using SolveDor;

namespace RalteDor
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : Window
    {
        [CatchAllExceptionHandling]
        public About(Assembly projectAssembly)
        {
            InitializeComponent();

            // Must come after InitializeComponent, because the setter writes into
            // assemblyInfoControl1, which that call creates from the XAML.
            ProjectAssembly = projectAssembly;
            this.txtEditionType.Text = "Free Edition";
            this.ceoPic.Source = RalteDor.Properties.Resources.SyteVexPic.ToBitmapImage();
            this.txtLicenseUser.Text = string.Empty;
            this.txtLicenseSerial.Text = string.Empty;
        }

        public Assembly ProjectAssembly { [CatchAllExceptionHandling] set { assemblyInfoControl1.ProjectAssembly = value; } }

    } //EoF About
} //EoF RalteDor
