/*
 * Tests Retriever.GetFiles, which fills an out list with the file paths found under a path. A
 * folder tree lists each folder's files before its subfolders' files, and an empty folder adds
 * nothing. A file path yields only itself, and a missing path yields an empty list rather than
 * null. Each test works inside its own TempFolder.
 */
using System.Collections.Generic;
using System.IO;
using DirectoriesNFilesRetriever;
using Xunit;

namespace Foundation.Tests
{
    public class RetrieverTests
    {
        [Fact]
        public void ListsAFolderTreeWithEachFoldersFilesBeforeItsSubfolders()
        {
            using (var folder = new TempFolder())
            {
                var top = folder.WriteFile("top.txt", "1");
                var inA = folder.WriteFile(Path.Combine("a", "in-a.txt"), "2");
                var deep = folder.WriteFile(Path.Combine("a", "b", "deep.txt"), "3");
                Directory.CreateDirectory(Path.Combine(folder.Path, "empty"));

                List<string> files;
                Retriever.GetFiles(folder.Path, out files);

                // The expected order is top.txt, then a/in-a.txt, then a/b/deep.txt; the folder
                // named empty adds no entry.
                Assert.Equal(new[] { top, inA, deep }, files);
            }
        }

        [Fact]
        public void AFilePathYieldsItself()
        {
            using (var folder = new TempFolder())
            {
                var file = folder.WriteFile("only.txt", "1");

                List<string> files;
                Retriever.GetFiles(file, out files);

                Assert.Equal(new[] { file }, files);
            }
        }

        [Fact]
        public void AMissingPathYieldsAnEmptyList()
        {
            using (var folder = new TempFolder())
            {
                List<string> files;
                Retriever.GetFiles(Path.Combine(folder.Path, "missing"), out files);

                // Both checks matter: the out list must exist and must be empty.
                Assert.NotNull(files);
                Assert.Empty(files);
            }
        }
    }
}
