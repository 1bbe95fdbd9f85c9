/*
 * Wraps Microsoft.Win32 registry access in static methods that return a bool and take a
 * RegistryRootKeysEnum hive. Each public method checks its path argument, maps the enum to a root
 * key, and opens the path through OpenSubKey. It then creates, reads, writes or looks up a child.
 * Expected registry exceptions are caught and turned into false. OpenSubKey treats a missing path
 * as success with a null key, so every caller checks both the bool and the key.
 */
using System;
using System.IO;
using System.Linq;
using System.Security;

using Microsoft.Win32;

using AttributesCodeInjector;
using AttributesCodeInjector.AttsException;
using AttsInjectorHelper;
using RegistryManipulator.Enums;

namespace RegistryManipulator {
	public static class RegistryAPI {

		/// <summary>
		/// An existing child of the same name is replaced. For example, an existing child with no
		/// sub-keys is deleted and recreated empty. One that has sub-keys makes DeleteSubKey fail,
		/// and the method returns false without creating anything.
		/// </summary>
		[CatchAllExceptionHandling]
		[MefLogger]
		public static bool AddRegistryKey(RegistryRootKeysEnum rootRegHive, string subKeyPath, string newSubKey) {

			if(string.IsNullOrEmpty(subKeyPath))
				throw new ArgumentNullException("subKeyPath");
			if(string.IsNullOrEmpty(newSubKey))
				throw new ArgumentNullException("newSubKey");

			RegistryKey rootKeyReg = GetRootRegistryKey(rootRegHive);
			if(null == rootKeyReg)
				return false;

			RegistryKey subRegKey;
			if(!OpenSubKey(rootKeyReg, subKeyPath, true, out subRegKey) || null == subRegKey)
				return false;

			if(DoesSubKeyExist(subRegKey, newSubKey) && !DeleteSubKey(subRegKey, newSubKey))
				return false;

			subRegKey.CreateSubKey(newSubKey);
			subRegKey.Close();
			rootKeyReg.Close();
			return true;
		}

		/// <summary>
		/// SetValue picks the registry value kind from the object's runtime type, and the path is
		/// opened writable because SetValue needs write access.
		/// </summary>
		[MefLogger]
		[CatchAllExceptionHandling]
		public static bool SetRegistryKeyValue(RegistryRootKeysEnum rootRegHive, string subKeyPath,
							  string regKeyName, object valueToSet) {

			if(string.IsNullOrEmpty(subKeyPath))
				throw new ArgumentNullException("subKeyPath");
			if(string.IsNullOrEmpty(regKeyName))
				throw new ArgumentNullException("regKeyName");

			RegistryKey rootKeyReg = GetRootRegistryKey(rootRegHive);

			RegistryKey subRegKey;
			if(!OpenSubKey(rootKeyReg, subKeyPath, true, out subRegKey))
				return false;
			
			if(null == subRegKey)
				return false;

			try {
				subRegKey.SetValue(regKeyName, valueToSet);
				return true;
			} catch(ArgumentNullException) {
			} catch(ArgumentException) {
			} catch(System.ObjectDisposedException) {
			} catch(System.UnauthorizedAccessException) {
			} catch(SecurityException) {
			} catch(IOException) {
			}

			return false;
		}

		/// <summary>
		/// Returns true even when regKeyName is absent, because GetValue then yields the null
		/// default, so callers must test valueToSet to tell a missing value apart.
		/// </summary>
		[MefLogger]
		[CatchAllExceptionHandling]
		public static bool GetRegistryKeyValue(RegistryRootKeysEnum rootRegHive, string subKeyPath,
							  string regKeyName, out object valueToSet) {
			// Assigned first so the out parameter holds null on every false return.
			valueToSet = null;

			if(string.IsNullOrEmpty(subKeyPath))
				throw new ArgumentNullException("subKeyPath");
			if(string.IsNullOrEmpty(regKeyName))
				throw new ArgumentNullException("regKeyName");

			RegistryKey rootKeyReg = GetRootRegistryKey(rootRegHive);
			RegistryKey subRegKey;
			if(!OpenSubKey(rootKeyReg, subKeyPath, false, out subRegKey))
				return false;
			
			if(null == subRegKey)
				return false;

			try {
				valueToSet = subRegKey.GetValue(regKeyName, null);
				return true;
			} catch(SecurityException) {
			} catch(System.ObjectDisposedException) {
			} catch(IOException) {
			} catch(System.UnauthorizedAccessException) {
			}

			return false;
		}

		/// <summary>
		/// Opens the path read-only and compares only sub-key names, never value names.
		/// </summary>
		[CatchAllExceptionHandling]
		[MefLogger]
		public static bool DoesRegistryKeyExist(RegistryRootKeysEnum rootRegHive, string subKeyPath,
												string subKeyName) {
			if(string.IsNullOrEmpty(subKeyPath))
				throw new ArgumentNullException("subKeyPath");

			RegistryKey rootKeyReg = GetRootRegistryKey(rootRegHive);
			if(null == rootKeyReg)
				return false;

			RegistryKey subRegKey;
			// A missing path makes OpenSubKey succeed with a null key, so the key does not exist.
			if(OpenSubKey(rootKeyReg, subKeyPath, false, out subRegKey) && null != subRegKey)
				return DoesSubKeyExist(subRegKey, subKeyName);

			return false;
		}

		[MefLogger]
		[CatchAllExceptionHandling]
		private static bool DoesSubKeyExist(RegistryKey parentKey, string subKeyName) {
			// GetSubKeyNames lists only immediate children, so a nested name such as one
			// containing a backslash never matches.
			var subKeys = parentKey.GetSubKeyNames();
			// Registry key names are case-insensitive (Mono also lists them in lower case).
			return subKeys.Contains(subKeyName, StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Maps to the static Registry root keys; a value outside the declared members, such as
		/// (RegistryRootKeysEnum)6, throws ArgumentOutOfRangeException.
		/// </summary>
		[MefLogger]
		[CatchAllExceptionHandling]
		private static RegistryKey GetRootRegistryKey(
			RegistryRootKeysEnum rootRegHive) {
			switch(rootRegHive) {
				case RegistryRootKeysEnum.LocalMachine:
					return Registry.LocalMachine;
				case RegistryRootKeysEnum.ClassesRoot:
					return Registry.ClassesRoot;
				case RegistryRootKeysEnum.CurrentUser:
					return Registry.CurrentUser;
				case RegistryRootKeysEnum.Users:
					return Registry.Users;
				case RegistryRootKeysEnum.CurrentConfig:
					return Registry.CurrentConfig;
				case RegistryRootKeysEnum.PerformanceData:
					return Registry.PerformanceData;
				default:
					throw new ArgumentOutOfRangeException("rootRegHive");
			}
		}

		/// <summary>
		/// Only the three caught exception types become false; any other exception from
		/// RegistryKey.OpenSubKey propagates to the caller.
		/// </summary>
		[MefLogger]
		[CatchAllExceptionHandling]
		private static bool OpenSubKey(RegistryKey parentKey,
											 string subKeyPath, bool writable, out RegistryKey subRegKey) {
			if(parentKey == null)
				throw new ArgumentNullException("parentKey");
			if(string.IsNullOrEmpty(subKeyPath))
				throw new ArgumentNullException("subKeyPath");

			try {
				// Opened writable only for callers that create, delete or set values under this
				// key. A missing path returns null here and still counts as success, so callers
				// must check for null.
				subRegKey = parentKey.OpenSubKey(subKeyPath, writable);
				return true;
			} catch(ArgumentNullException) {
				subRegKey = null;
			} catch(ObjectDisposedException) {
				subRegKey = null;
			} catch(SecurityException) {
				subRegKey = null;
			}

			return false;
		}

		/// <summary>
		/// DeleteSubKey throws InvalidOperationException when the child has its own sub-keys and
		/// ArgumentException when it is missing, and both become false.
		/// </summary>
		[CatchAllExceptionHandling]
		[MefLogger]
		private static bool DeleteSubKey(RegistryKey parentKey, string subKeyName) {

			if(parentKey == null)
				throw new ArgumentNullException("parentKey");
			if(subKeyName == null)
				throw new ArgumentNullException("subKeyName");

			try {
				parentKey.DeleteSubKey(subKeyName);
				return true;
			} catch(InvalidOperationException) {
			} catch(ArgumentNullException) {
			} catch(ArgumentException) {
			} catch(SecurityException) {
			} catch(UnauthorizedAccessException) {
			}

			return false;
		}
	}
}
