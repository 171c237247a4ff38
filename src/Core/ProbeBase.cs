/*
 * Base for probes: Run hands the shared ReportAnalysis to the subclass's RunInternal to fill.
 */
using Brironix.ERPAnalyser.Schema;

namespace Brironix.ERPAnalyser.Core
{
	public abstract class ProbeBase
	{
		public abstract string ProbeName { get; }

		public void Run(ReportAnalysis reportAnalysis)
		{
			RunInternal(reportAnalysis);
		}

		protected abstract void RunInternal(ReportAnalysis reportAnalysis);
	}
}
