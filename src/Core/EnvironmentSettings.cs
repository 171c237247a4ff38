/*
 * Holds an environment's name, dotted version and ProPath, and classes it as E10 or pre-E10 by the
 * version's first number.
 */
namespace Brironix.ERPAnalyser.Core
{
	public class EnvironmentSettings
	{
		public string EnvironmentName { get; set; }

		public string Version { get; set; }

		public string ProPath { get; set; }

		public bool IsE10
		{
			get { return MajorVersion == 10; }
		}

		public bool IsPreE10
		{
			get { return MajorVersion < 10; }
		}

		private int MajorVersion
		{
			// For "9.05.702" this gives 9; a null or non-numeric Version throws.
			get { return int.Parse(Version.Split('.')[0]); }
		}
	}
}
