using RalteDor.OSHelper;
using RalteDor.OSHelper.Enums;
using Xunit;

namespace Client.Tests
{
    public class OsInfoTests
    {
        /// <summary>
        /// Start-up hides the scheduling buttons only on Windows XP; this system is not XP.
        /// </summary>
        [Fact]
        public void ASystemOtherThanWindowsXpIsNotReportedAsXp()
        {
            Assert.NotEqual(OperatingSystemTypeEnum.WindowsXp, OsInfoHelper.GetOsInfo());
        }
    }
}
