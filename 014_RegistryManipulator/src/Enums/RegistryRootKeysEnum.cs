/*
 * Names the six registry hives that RegistryAPI maps to root keys.
 */
namespace RegistryManipulator.Enums {
	public enum RegistryRootKeysEnum {
		LocalMachine,
		ClassesRoot,
		CurrentUser,
		Users,
		CurrentConfig,
		PerformanceData
	}
}
