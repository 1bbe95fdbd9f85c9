/*
 * Collects file paths under a given path into a new list. GetFiles creates the list and hands it
 * to RecursiveFileProcessor, which adds the path itself if it is a file, walks it depth-first if
 * it is a directory, or prints a message and adds nothing. Each directory's own files are added
 * before any of its subdirectories' files.
 */
using System;
using System.IO;
using System.Collections.Generic;
using AttributesCodeInjector.AttsException;
 
namespace DirectoriesNFilesRetriever
{
    public static class Retriever
    {
        [CatchAllExceptionHandling(
            @"log\DirectoriesNFilesRetriever.log",
            LogMode.TextAppend,
            LogLevel.InfoLevel,
            true,
            LogLevel.ErrorLevel
        )]
        public static void GetFiles(string directoryPath, out List<string> files)
        {
                // The list is created before the walk so the out parameter is always assigned,
                // even when the path is invalid and nothing is added.
                files = new List<string>();
                RecursiveFileProcessor(directoryPath, ref files);
        }

        [CatchAllExceptionHandling(
            @"log\DirectoriesNFilesRetriever.log",
            LogMode.TextAppend,
            LogLevel.InfoLevel,
            true,
            LogLevel.ErrorLevel
        )]
        private static void RecursiveFileProcessor(string path, ref List<string> files)
        {
            // The file check comes first, so a file path gives a one-entry list.
            if (File.Exists(path))
                ProcessFile(path, ref files);
            else if (Directory.Exists(path))
                ProcessDirectory(path, ref files);
            else
                Console.WriteLine("{0} is not a valid file or directory.", path);
        }

        [CatchAllExceptionHandling(
            @"log\DirectoriesNFilesRetriever.log",
            LogMode.TextAppend,
            LogLevel.InfoLevel,
            true,
            LogLevel.ErrorLevel
        )]
        private static void ProcessDirectory(string targetDirectory, ref List<string> files)
        {
            // Process the list of files found in the directory.
            string[] fileEntries = Directory.GetFiles(targetDirectory);
            // Directory.GetFiles prefixes each name with targetDirectory, so a relative root gives
            // relative results.
            foreach (string fileName in fileEntries)
                ProcessFile(fileName, ref files);

            // Recurse into subdirectories of this directory.
            string[] subdirectoryEntries = Directory.GetDirectories(targetDirectory);
            // For example, A holding a.txt and subfolder B holding b.txt yields A\a.txt, then
            // A\B\b.txt.
            foreach (string subdirectory in subdirectoryEntries)
                ProcessDirectory(subdirectory, ref files);
        }

        [CatchAllExceptionHandling(
            @"log\DirectoriesNFilesRetriever.log",
            LogMode.TextAppend,
            LogLevel.InfoLevel,
            true,
            LogLevel.ErrorLevel
        )]
        private static void ProcessFile(string fileName, ref List<string> files)
        {
            files.Add(fileName);
        }
 
    }
}
