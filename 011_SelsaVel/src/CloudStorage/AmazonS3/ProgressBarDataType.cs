/*
 * Tells whether progress data describes a single file or several files.
 */
namespace SelsaVel.CloudStorage.AmazonS3
{
	public enum ProgressBarDataType
	{
		SingleFileInfo,
		MultiFileInfo
	}
}
