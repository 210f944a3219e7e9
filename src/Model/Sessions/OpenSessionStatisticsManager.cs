/*
 * On each polling tick, fetches open-session statistics from the backend bridge and applies each
 * one to the session with the same Id in a freshly generated session array.
 */
using System;
using System.Linq;
using HibernatingRhinos.Profiler.BackEnd.Bridge;

namespace HibernatingRhinos.Profiler.Client.Model.Sessions
{
	public class OpenSessionStatisticsManager : PollingBase
	{
		private readonly IBackendBridge bridge;
		private readonly Func<SessionModel[]> sessionsGenerator;

		public OpenSessionStatisticsManager(IBackendBridge bridge, Func<SessionModel[]> sessionsGenerator)
		{
			this.bridge = bridge;
			this.sessionsGenerator = sessionsGenerator;
		}

		public override void TimerTicked(object sender, EventArgs e)
		{
			var clonedSessions = sessionsGenerator();
			var openStasts = bridge.Notifications.GetOpenSessionStatistics().ToList();

			// This is a cross join filtered by Id; null entries on either side are skipped, and a
			// session matched by several statistics is updated once per match.
			var toApply = from newStat in openStasts from session in clonedSessions
						  where newStat != null && session != null
						  where newStat.SessionId == session.Id
						  select new { session, newStat };
			foreach (var update in toApply)
			{
				update.session.Statistics.UpdateFrom(update.newStat, update.session);
			}
		}
	}
}
