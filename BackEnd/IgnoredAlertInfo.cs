namespace HibernatingRhinos.Profiler.BackEnd
{
	/// <summary>
	/// An alert that is not raised on statements with this text.
	/// </summary>
	public class IgnoredAlertInfo
	{
		public string AlertTitle { get; set; }
		public string StatementText { get; set; }
	}
}
