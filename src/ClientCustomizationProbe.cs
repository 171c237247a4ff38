/*
 * Finds the client configuration file for the current environment, reads the deployment server
 * path and the customization entries from it, and zips each customization's client folder into the
 * backup data directory. Each packaged customization is added to the report as an asset. Several
 * root folders may be searched, but processing stops after the first one that holds a matching
 * config. Zip-deployed customizations are copied unchanged, and xcopy ones are compressed from
 * their folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Brironix.ERPAnalyser.Core;
using Brironix.ERPAnalyser.Schema;
using ICSharpCode.SharpZipLib.Zip;

namespace Brironix.ERPAnalyser.Probe
{
	public class ClientCustomizationProbe
		: ProbeBase
	{
		#region Overrides of ProbeBase

		public override string ProbeName
		{
			get { return "Custom Client"; }
		}

		protected override void RunInternal(ReportAnalysis reportAnalysis)
		{
			List<string> rootDirectories;
			string configFileName;

			if (Settings.Current.CurrentEnvironment.IsE10)
			{
				var version = Settings.Current.CurrentEnvironment.Version;

				// The last dot-separated part of the version is dropped, so "10.2.500" gives
				// \\<machine>\ERP10.2.0Deployment\Client.
				rootDirectories = new List<string>(new[] { string.Format(@"\\{0}\ERP{1}.0Deployment\Client", Environment.MachineName, version.Substring(0, version.LastIndexOf('.'))) });

				configFileName = string.Format("{0}.sysconfig", Settings.Current.CurrentEnvironment.EnvironmentName);
			}
			else
			{
                // ProPath is split on commas, and any entry containing "bpm" in any letter case is
                // dropped.
                rootDirectories = Settings.Current.CurrentEnvironment.ProPath.Split(',').Where(p => !p.ToLower().Contains("bpm")).ToList();
                
                configFileName = "default.mfgsys";
			}

			foreach (var rootFolder in rootDirectories)
			{
				if (Directory.Exists(rootFolder))
				{
					// Searches every subdirectory and takes the first file whose path contains
					// client\config\<name>, compared case-insensitively.
					var configFile = Directory.GetFiles(rootFolder, configFileName, SearchOption.AllDirectories).FirstOrDefault(f => f.IndexOf(string.Format(@"client\config\{0}", configFileName), StringComparison.InvariantCultureIgnoreCase) > -1);

					if (!string.IsNullOrEmpty(configFile))
					{
						var xdoc = new XmlDocument();
						xdoc.Load(configFile);

						var productDirectory = xdoc.SelectSingleNode("configuration/deploymentSettings/deploymentServer")?.Attributes?.Cast<XmlAttribute>().Where(a => a.Name.Equals("uri", StringComparison.InvariantCultureIgnoreCase)).Select(a => a.Value).FirstOrDefault();

						// Without the deployment server uri no package can be looked up, so the search
						// stops here as it does after any config.
						if (productDirectory == null)
						{
							break;
						}
						
						// Each customization node becomes a name, directory name, version and
						// deployment type, and a missing attribute yields null.
						var customizations = xdoc.SelectNodes("configuration/customizations/customization")?.Cast<XmlNode>().Select(x => new { Name = x.Attributes?.Cast<XmlAttribute>().FirstOrDefault(a => a.Name.Equals("name"))?.Value, DirectoryName = x.Attributes?.Cast<XmlAttribute>().FirstOrDefault(a => a.Name.Equals("directoryName"))?.Value, Version = x.Attributes?.Cast<XmlAttribute>().FirstOrDefault(a => a.Name.Equals("version"))?.Value, DeploymentType = x.Attributes?.Cast<XmlAttribute>().FirstOrDefault(a => a.Name.Equals("deploymentType"))?.Value });
						
						// Pre-E10 environments skip the entry named Patch, and E10 environments
						// skip the one whose directory is Update; if neither flag is set, no entry
						// passes.
						foreach (var customization in customizations.Where(c => (Settings.Current.CurrentEnvironment.IsPreE10 && !c.Name.Equals("Patch", StringComparison.InvariantCultureIgnoreCase)) || (Settings.Current.CurrentEnvironment.IsE10 && !c.DirectoryName.Equals("Update", StringComparison.InvariantCultureIgnoreCase))))
						{
							var customisationDir = Path.Combine(productDirectory, "Custom", "Client", customization.DirectoryName);

							if (Directory.Exists(customisationDir))
							{
								var outputDir = Path.Combine(Settings.Current.BackupDataDirectory, "Custom", "Client", customization.DirectoryName);
								var outputFile = Path.Combine(outputDir, string.Format("{0}.zip", customization.Name));

								if (!Directory.Exists(outputDir))
								{
									Directory.CreateDirectory(outputDir);
								}

								var success = false;

								// A deployment type other than zip or xcopy leaves success false,
								// so nothing is recorded even though the output directory was
								// created.
								switch (customization.DeploymentType.ToLower())
								{
									case "zip":
										var customZipFile = Path.Combine(customisationDir, string.Format("{0}.zip", customization.Name));

										if (!File.Exists(customZipFile))
										{
											// Continues the enclosing foreach, moving on to the
											// next customization without recording an asset.
											continue;
                                        }

										// File.Copy without the overwrite flag throws if
										// outputFile already exists.
										File.Copy(customZipFile, outputFile);
										success = true;
										break;

									case "xcopy":
										var fileZip = new FastZip { CreateEmptyDirectories = true };

										// Recursive is true, and the empty file and directory
										// filters let every file in the folder into the zip.
										fileZip.CreateZip(outputFile, customisationDir, true, "", "");
										success = true;

										break;
								}

								if (success)
								{
									var clientCustomizationAsset = ClientCustomizationAsset.CreateFileAsset(outputFile, CloudFolderCategoryType.ClientCustomization, customization.DirectoryName);

									clientCustomizationAsset.CustomizationName = customization.Name;
									clientCustomizationAsset.Version = customization.Version;
									
									reportAnalysis.Custom.ClientCustomizations.Add(clientCustomizationAsset);
								}
							}
						}

						// Ends the root-folder loop once one config has been processed.
						break;
					}
				}
			}
		}

		#endregion
	}
}
