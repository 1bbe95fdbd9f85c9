using System;
using System.IO;
using DirectoryTreeViewModel.DesktopDataModel.CheckedDataModel;
using DirectoryTreeViewModel.DesktopDataModel.DirectoryDataModel;
using Xunit;

namespace Wpf.Tests
{
    /// <summary>
    /// The local-disk file item the desktop tree lists, ticked for the backup list. (The folder
    /// item holds WPF bitmaps in static fields, so Mono cannot load it.)
    /// </summary>
    public class DesktopDataModelTests
    {
        [Fact]
        public void ATickedFileKeepsItsFolderAndExtension()
        {
            var root = Path.Combine(Path.GetTempPath(), "WpfTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            try
            {
                var path = Path.Combine(root, "a.txt");
                File.WriteAllText(path, "1");

                var checkedItem = new FileCheckedItem(new FileInfoItem(new FileInfo(path)));

                Assert.Equal("a.txt", checkedItem.Name);
                Assert.Equal(root, checkedItem.DirectoryName);
                Assert.Equal(path, checkedItem.Path);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
