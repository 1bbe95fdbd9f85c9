/*
 * Exercises RegistryAPI's key and value calls on the local machine hive under a key name made
 * unique by a fresh Guid, so repeated or parallel runs don't collide. The constructor makes sure
 * Software exists before each test. Dispose removes the whole test key afterwards, whether or not
 * the test created it.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Microsoft.Win32;
using RegistryManipulator;
using RegistryManipulator.Enums;
using Xunit;

namespace Helpers.Tests
{
    /// <summary>
    /// RegistryAPI against Mono's registry (HKLM under /etc/mono/registry, writable as root), in a
    /// test-only key that is deleted afterwards.
    /// </summary>
    public class RegistryTests : IDisposable
    {
        /// <summary>
        /// The N format gives 32 hex digits with no dashes or braces, so the name stays a single
        /// path segment.
        /// </summary>
        private readonly string _keyName = "HelpersTests_" + Guid.NewGuid().ToString("N");

        public RegistryTests()
        {
            // CreateSubKey opens Software if it exists and creates it if not; the handle is closed
            // at once because only the key's existence matters.
            Registry.LocalMachine.CreateSubKey("Software").Close();
        }

        [Fact]
        public void KeyIsAddedAndItsValueSetAndRead()
        {
            // Value calls take the full path below the root, while key calls take the parent and
            // the child name separately.
            var keyPath = @"Software\" + _keyName;

            // Checking absence first shows that the later true comes from AddRegistryKey creating
            // the key.
            Assert.False(RegistryAPI.DoesRegistryKeyExist(RegistryRootKeysEnum.LocalMachine, "Software", _keyName));
            Assert.True(RegistryAPI.AddRegistryKey(RegistryRootKeysEnum.LocalMachine, "Software", _keyName));
            Assert.True(RegistryAPI.DoesRegistryKeyExist(RegistryRootKeysEnum.LocalMachine, "Software", _keyName));
            Assert.True(RegistryAPI.SetRegistryKeyValue(RegistryRootKeysEnum.LocalMachine, keyPath, "AccessKeyId", "AKID-1"));

            object value;
            Assert.True(RegistryAPI.GetRegistryKeyValue(RegistryRootKeysEnum.LocalMachine, keyPath, "AccessKeyId", out value));
            Assert.Equal("AKID-1", value);

            // An absent value still reads as success, with null.
            Assert.True(RegistryAPI.GetRegistryKeyValue(RegistryRootKeysEnum.LocalMachine, keyPath, "NoSuchValue", out value));
            Assert.Null(value);
        }

        [Fact]
        public void AMissingParentKeyGivesFalseWithoutAnError()
        {
            // CatchAllExceptionHandling would turn a null key's exception into false; its event log entry shows it.
            Func<int> errors = () => !EventLog.Exists("Application") ? 0 : new EventLog("Application").Entries.Cast<EventLogEntry>().Count(entry => entry.Message.Contains("RegistryAPI."));
            // Counts the entries before the calls, so only new error entries change the count;
            // without an Application log the count stays 0.
            int before = errors();
            // The test key is never created in this test, so this parent path is missing.
            var missingPath = @"Software\" + _keyName;

            Assert.False(RegistryAPI.DoesRegistryKeyExist(RegistryRootKeysEnum.LocalMachine, missingPath, "Child"));
            Assert.False(RegistryAPI.AddRegistryKey(RegistryRootKeysEnum.LocalMachine, missingPath, "Child"));
            Assert.Equal(before, errors());
        }

        public void Dispose()
        {
            using (var software = Registry.LocalMachine.OpenSubKey("Software", true))
            {
                // Passing false means no exception for a missing key, so Dispose also works after
                // tests that never created it, such as the missing-parent test.
                software.DeleteSubKeyTree(_keyName, false);
            }
        }
    }
}
