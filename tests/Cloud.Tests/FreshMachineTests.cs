/*
 * Checks that CloudServicesAPI, set up for the first time against an empty registry, makes a main
 * storage container name starting with "ICLBackups_" and stores that same name in the registry.
 * Mono's registry is pointed at a new temp folder, ReadContainerName runs inside a new application
 * domain so the static constructor runs again there, and its two values come back through that
 * domain's data slots.
 */
using System;
using System.IO;
using Microsoft.Win32;
using SelsaVel;
using Xunit;

namespace Cloud.Tests
{
    [Collection("Cloud")]
    public class FreshMachineTests
    {
        [Fact]
        public void CloudServicesAPI_OnAFreshMachine_CreatesItsRegistryKeyAndContainerName()
        {
            // A new application domain runs the static constructor again, against an empty registry.
            var registry = Path.Combine(Path.GetTempPath(), "CloudTestsRegistry_" + Guid.NewGuid().ToString("N"));
            // Environment variables are process-wide, so this is set before the domain is created
            // and cleared again in the finally block.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            var domain = AppDomain.CreateDomain("FreshMachine", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // DoCallBack cannot return a value, so the callback leaves its results in the new
                // domain's data slots and GetData reads them from here.
                domain.DoCallBack(ReadContainerName);
                var name = (string)domain.GetData("ContainerName");
                Assert.StartsWith("ICLBackups_", name);
                Assert.Equal(name, domain.GetData("RegistryValue"));
            }
            finally
            {
                // The domain is unloaded before the registry folder is deleted.
                AppDomain.Unload(domain);
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", null);
                if (Directory.Exists(registry)) Directory.Delete(registry, true);
            }
        }

        private static void ReadContainerName()
        {
            AppDomain.CurrentDomain.SetData("ContainerName", CloudServicesAPI.MainStorageContainerName);
            // This is the key that the container name is expected under, with the value name
            // MainStorageContainerName.
            using (var key = Registry.LocalMachine.OpenSubKey(@"Software\RalteDor\"))
            {
                AppDomain.CurrentDomain.SetData("RegistryValue", key.GetValue("MainStorageContainerName"));
            }
        }
    }
}
