namespace HibernatingRhinos.Profiler.BackEnd.Reports
{
	/// <summary>
	/// A row of an alerts report. No report here builds it; VisibleWhenHaRelatedSessionsConverter
	/// only tests for its type.
	/// </summary>
	public class AggregatedAlertSnapshot
	{
	}
}
