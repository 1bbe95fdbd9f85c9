using System;
using System.IO;
using AttributesCodeInjector.AttsException;

namespace SolveDor
{
    /// <summary>
    /// Marks the user interface as locked with an activation file, which the main window writes
    /// when it locks its UI and removes when it unlocks it.
    /// </summary>
    public static class LockActivation
    {
        private static readonly string _activationFile =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                         "IxroTor", "LockActivation.lck");

        [CatchAllExceptionHandling]
        public static void DoLockActivationFile()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_activationFile));
            File.WriteAllText(_activationFile, DateTime.Now.ToString("u"));
        }

        [CatchAllExceptionHandling]
        public static void DoUnlockActivationFileIfActiveExists()
        {
            if (File.Exists(_activationFile))
                File.Delete(_activationFile);
        }
    }
}
