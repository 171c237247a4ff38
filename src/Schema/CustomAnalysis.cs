/*
 * Customization section of a report; the asset list starts empty, not null.
 */
using System.Collections.Generic;

namespace Brironix.ERPAnalyser.Schema
{
	public class CustomAnalysis
	{
		public List<ClientCustomizationAsset> ClientCustomizations { get; set; } = new List<ClientCustomizationAsset>();
	}
}
