/*
 * Checks the per-key checked-items store and the tree adapter built over it. Through the adapter,
 * ticked files and folders are saved and read back, a dirty flag is tracked, and everything can be
 * cleared. Used directly, the store counts ticked entries inside a folder and records partly
 * ticked folders. Tests reach the store through CheckedCollection.GetInstance with the same key
 * the adapter was given, so both work on one collection.
 */
using System.Collections.Generic;
using System.Linq;
using DirectoryTreeInterfaces.Interfaces;
using DirectoryTreeViewModel;
using DirectoryTreeViewModel.DesktopDataModel.CheckedDataModel;
using DirectoryViewModelBase.Enums;
using RalvaFen.CheckedDataModel;
using Xunit;

namespace Wpf.Tests
{
    /// <summary>
    /// The checked store behind a tree, as the client's backup list uses it through the adapter.
    /// Each test takes its own key, since the store keeps one collection per key for the process.
    /// </summary>
    public class CheckedItemsTests
    {
        [Fact]
        public void SavesTickedFilesAndTickedOrPartlyTickedFolders()
        {
            // The first argument is null, and the last argument is the store key this adapter
            // works on.
            var adapter = new DirectoryTreeViewModelAdapterBase(null, ViewModelTypeEnum.Desktop, 9101);
            // Files and folders go through separate overloads, chosen by the list's element type.
            adapter.SetCheckedItems(new List<IFileCheckedItem<IFileItem>>
            {
                new FileCheckedItem { FullName = @"C:\a\x.txt", IsChecked = true },
                new FileCheckedItem { FullName = @"C:\a\y.txt" }
            });
            adapter.SetCheckedItems(new List<IDirectoryCheckedItem<IDirectoryItem>>
            {
                new DirectoryCheckedItem { FullName = @"C:\a", IsChecked = true },
                new DirectoryCheckedItem { FullName = @"C:\b", IsIndeterminate = true },
                new DirectoryCheckedItem { FullName = @"C:\c" }
            });

            List<IFileCheckedItem<IFileItem>> files;
            // The type of the out parameter chooses which overload runs.
            adapter.GetListOfCheckedItems(out files);
            List<IDirectoryCheckedItem<IDirectoryItem>> folders;
            adapter.GetListOfCheckedItems(out folders);

            // y.txt was never ticked, so it is left out.
            Assert.Equal(new[] { @"C:\a\x.txt" }, files.Select(file => file.FullName));
            // C:\c is neither ticked nor partly ticked, so it is left out; the result order isn't
            // fixed, so names are sorted before comparing.
            Assert.Equal(new[] { @"C:\a", @"C:\b" }, folders.Select(folder => folder.FullName).OrderBy(name => name));
        }

        [Fact]
        public void BrowsingLeavesTheTreeCleanATickMakesItDirtyAndClearingResetsIt()
        {
            var adapter = new DirectoryTreeViewModelAdapterBase(null, ViewModelTypeEnum.Desktop, 9102);
            // Uses the same key as the adapter, so changes made here show up in the adapter.
            var store = CheckedCollection<IFileItem, IDirectoryItem>.GetInstance(9102);
            var folder = new DirectoryCheckedItem { FullName = @"C:\a" };

            // Adding an item the way browsing does leaves IsDirty false, while AddUpdateItem with
            // a ticked folder sets it.
            store.AddUpdateItemFromCollection(folder);
            Assert.False(adapter.IsDirty);

            folder.IsChecked = true;
            store.AddUpdateItem(folder);
            Assert.True(adapter.IsDirty);

            adapter.ClearAllCheckedItems();
            Assert.False(adapter.IsDirty);
        }

        [Fact]
        public void CountsOnlyTickedEntriesInsideTheFolder()
        {
            var store = CheckedCollection<IFileItem, IDirectoryItem>.GetInstance(9103);
            store.AddUpdateItem(new DirectoryCheckedItem { FullName = @"C:\a", IsChecked = true });
            store.AddUpdateItem(new DirectoryCheckedItem { FullName = @"C:\ab", IsChecked = true });
            store.AddUpdateItem(new DirectoryCheckedItem { FullName = @"C:\a\b", IsChecked = true });
            store.AddUpdateItem(new DirectoryCheckedItem { FullName = @"C:\a\c" });
            store.AddUpdateItem(new FileCheckedItem { FullName = @"C:\ab\x.txt", IsChecked = true });

            // C:\ab only shares a string prefix, and C:\a\c is not ticked, so only C:\a\b counts:
            // matching goes by folder, not by text prefix.
            Assert.Equal(1, store.TotalCountForDirectoriesInDirectory(@"C:\a"));
            // x.txt lies under C:\ab, not under C:\a, so the file count is 0.
            Assert.Equal(0, store.TotalCountForFilesInDirectory(@"C:\a"));
        }

        [Fact]
        public void APartlyTickedFolderIsStoredAsIndeterminate()
        {
            var store = CheckedCollection<IFileItem, IDirectoryItem>.GetInstance(9104);
            store.AddUpdateItem(new DirectoryCheckedItem { FullName = @"C:\a", IsChecked = true });

            // Setting IsChecked to null marks the folder as partly ticked: IsChecked turns off and
            // IsIndeterminate turns on.
            store.UpdateDirectoryPropertyValue(@"C:\a", "IsChecked", null);
            // C:\b was never added, yet it is read back afterwards as partly ticked, so the update
            // also creates missing folders.
            store.UpdateDirectoryPropertyValue(@"C:\b", "IsChecked", null);

            Assert.False(store.GetDirectoryItem(@"C:\a").IsChecked);
            Assert.True(store.GetDirectoryItem(@"C:\a").IsIndeterminate);
            Assert.True(store.GetDirectoryItem(@"C:\b").IsIndeterminate);
        }
    }
}
