/*
 * Process-wide settings, reached through the static Current that Program.Main sets.
 */
namespace Brironix.ERPAnalyser.Core
{
	public class Settings
	{
		public static Settings Current { get; set; }

		public string BackupDataDirectory { get; set; }

		public EnvironmentSettings CurrentEnvironment { get; set; }
	}
}
