/*
 * Root of the serialized report; Custom starts populated rather than null.
 */
namespace Brironix.ERPAnalyser.Schema
{
	public class ReportAnalysis
	{
		public CustomAnalysis Custom { get; set; } = new CustomAnalysis();
	}
}
