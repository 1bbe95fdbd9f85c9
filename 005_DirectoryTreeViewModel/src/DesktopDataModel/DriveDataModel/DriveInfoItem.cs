/*
 * Wraps a DriveInfo for the directory tree, exposing the drive name, the root directory and the
 * root's name. When the wrapped DriveInfo is null, DirectoryInfo gives null and GetRootDirectory
 * gives an empty string instead of throwing.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;
using AttributesCodeInjector.AttsException;
using DirectoryTreeInterfaces.Interfaces;

namespace DirectoryTreeViewModel.DesktopDataModel.DriveDataModel
{
	public class DriveInfoItem : IDriveItem
	{
		private readonly DriveInfo _driveInfoI;
		private static bool _driveIconsLoaded;

		public DirectoryInfo DirectoryInfo
		{
			get
			{
				if (_driveInfoI == null)
				{
					return null;
				}
				else
				{
					return _driveInfoI.RootDirectory;
				}
			}
		}

		public DriveInfo DriveInfoI
		{
			get
			{
				return _driveInfoI;
			}
		}

		public string GetRootDirectory
		{
			get
			{
				if (_driveInfoI == null)
				{
					return String.Empty;
				}
				else
				{
					// For a drive root the Name is the root path itself, such as C:\.
					return _driveInfoI.RootDirectory.Name;
				}
			}
		}

		public string DriveName
		{
			get; private set;
		}

		/// <summary>
		/// With the error flag set, any code that references DriveIcon fails to compile.
		/// </summary>
		[Obsolete("(8.20.2011) Removed, since can cause cross-thread errors if resource created on seperate thread.  Furthermore, the XAML icons are now used instead of the old bitmap images.", true )]
		public BitmapSource DriveIcon
		{
			get;
			private set;
		}		

		[CatchAllExceptionHandling]
		public DriveInfoItem(DriveInfo driveInfo)
		{
			_driveInfoI = driveInfo;
			DriveName = driveInfo.Name;

			if (_driveIconsLoaded == false)
			{
				_driveIconsLoaded = true;
			}
		}
	}
}
