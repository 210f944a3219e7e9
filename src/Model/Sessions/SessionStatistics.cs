using HibernatingRhinos.Profiler.BackEnd.Bridge;

namespace HibernatingRhinos.Profiler.Client.Model.Sessions
{
	public class SessionStatistics
	{
		public int NumberOfStatements { get; private set; }
		public int NumberOfAlerts { get; private set; }

		/// <summary>
		/// The row binds through its session, so the session announces the change.
		/// </summary>
		public void UpdateFrom(OpenSessionStatistics statistics, SessionModel session)
		{
			NumberOfStatements = statistics.NumberOfStatements;
			NumberOfAlerts = statistics.NumberOfAlerts;
			session.NotifyOfPropertyChange("Statistics");
		}
	}
}
