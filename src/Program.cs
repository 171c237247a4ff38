/*
 * Loads Settings from the XML file named by the first argument into Settings.Current, runs the
 * client customization probe, then writes its name and the XML-serialized report to standard
 * output.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Brironix.ERPAnalyser.Core;
using Brironix.ERPAnalyser.Probe;
using Brironix.ERPAnalyser.Schema;

namespace Brironix.ERPAnalyser
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			using (var reader = File.OpenText(args[0]))
			{
				Settings.Current = (Settings)new XmlSerializer(typeof(Settings)).Deserialize(reader);
			}

			var reportAnalysis = new ReportAnalysis();
			var probe = new ClientCustomizationProbe();

			Console.WriteLine(probe.ProbeName);
			probe.Run(reportAnalysis);

			new XmlSerializer(typeof(ReportAnalysis)).Serialize(Console.Out, reportAnalysis);
		}
	}
}
