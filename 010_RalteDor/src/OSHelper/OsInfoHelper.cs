/*
 * Maps Environment.OSVersion to an operating-system enum value. It first branches on the platform
 * and then on the version numbers. The 9x family is keyed by the minor version: 4.0 gives Windows
 * 95, 4.10 gives Windows 98 and 4.90 gives Windows Me. The NT family is keyed by the major
 * version. Any platform or number not listed keeps the initial Windows95 value, so callers cannot
 * tell an unknown system apart from a real Windows 95.
 */
using System;
using AttributesCodeInjector.AttsException;
using AttsInjectorHelper;

namespace RalteDor.OSHelper
{
    using RalteDor.OSHelper.Enums;

    public static class OsInfoHelper
    {
        [DoNotUseLogger]
        [CatchAllExceptionHandling]
        public static OperatingSystemTypeEnum GetOsInfo()
        {
            try
            {
                OperatingSystem os = Environment.OSVersion;
                Version vs = os.Version;

                OperatingSystemTypeEnum operatingSystem = OperatingSystemTypeEnum.Windows95;
                switch (os.Platform)
                {
                    case PlatformID.Win32Windows:
                        {
                            switch (vs.Minor)
                            {
                                case 0:
                                    operatingSystem = OperatingSystemTypeEnum.Windows95;
                                    break;
                                case 10:
                                    operatingSystem = vs.Revision.ToString() == "2222A" ? OperatingSystemTypeEnum.Windows98Se : OperatingSystemTypeEnum.Windows98;
                                    break;
                                case 90:
                                    operatingSystem = OperatingSystemTypeEnum.WindowsMe;
                                    break;
                            }
                            break;
                        }
                    case PlatformID.Win32NT:
                        {
                            switch (vs.Major)
                            {
                                case 3:
                                    operatingSystem = OperatingSystemTypeEnum.WindowsNt351;
                                    break;
                                case 4:
                                    operatingSystem = OperatingSystemTypeEnum.WindowsNt4;
                                    break;
                                case 5:
                                    // Version 5.0 maps to Windows 2000; any other minor under
                                    // major 5, such as 5.1 or 5.2, maps to XP.
                                    operatingSystem = vs.Minor == 0 ? OperatingSystemTypeEnum.Windows2000 : OperatingSystemTypeEnum.WindowsXp;
                                    break;
                                case 6:
                                    // Version 6.0 maps to Vista; every other 6.x, for example 6.1,
                                    // maps to Windows7. A major version above 6 is left at the
                                    // default.
                                    operatingSystem = vs.Minor == 0 ? OperatingSystemTypeEnum.WindowsVista : OperatingSystemTypeEnum.Windows7;
                                    break;
                            }
                            break;
                        }
                }
                return operatingSystem;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
