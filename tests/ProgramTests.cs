/*
 * Checks that Main prints the probe name and then an XML report with no customizations when no
 * ProPath folder holds files, and that the version's major number separates E10 from pre-E10.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Brironix.ERPAnalyser.Core;
using Brironix.ERPAnalyser.Schema;
using Xunit;

namespace Brironix.ERPAnalyser.Tests
{
	public class ProgramTests
	{
		[Fact]
		public void MainPrintsProbeNameAndEmptyReport()
		{
			var root = Directory.CreateTempSubdirectory().FullName;
			// ProPath has three comma-separated entries: a path never created, an empty BpmServer
			// folder and another empty folder.
			var proPath = string.Join(",", Path.Combine(root, "missing"), Directory.CreateDirectory(Path.Combine(root, "BpmServer")).FullName, Directory.CreateDirectory(Path.Combine(root, "empty")).FullName);
			var settingsFile = Path.Combine(root, "Settings.xml");
			File.WriteAllText(settingsFile, $"<Settings><BackupDataDirectory>{root}</BackupDataDirectory><CurrentEnvironment><EnvironmentName>Test</EnvironmentName><Version>9.05.702</Version><ProPath>{proPath}</ProPath></CurrentEnvironment></Settings>");
			var output = new StringWriter();
			var console = Console.Out;
			// Output is captured in a StringWriter, and the finally block restores the console
			// even if Main throws.
			Console.SetOut(output);

			try
			{
				Program.Main(new[] { settingsFile });
			}
			finally
			{
				Console.SetOut(console);
			}

			var text = output.ToString();
			Assert.StartsWith("Custom Client", text);
			// Parsing starts at the first '<' so the probe name line before it is skipped.
			var report = (ReportAnalysis)new XmlSerializer(typeof(ReportAnalysis)).Deserialize(new StringReader(text.Substring(text.IndexOf('<'))));
			Assert.Empty(report.Custom.ClientCustomizations);
		}

		[Theory]
		[InlineData("10.2.500", true, false)]
		[InlineData("9.05.702", false, true)]
		public void MajorVersionTellsE10FromPreE10(string version, bool isE10, bool isPreE10)
		{
			var environment = new EnvironmentSettings { Version = version };

			Assert.Equal(isE10, environment.IsE10);
			Assert.Equal(isPreE10, environment.IsPreE10);
		}
	}
}
