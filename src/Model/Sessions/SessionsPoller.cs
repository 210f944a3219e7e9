using System;
using System.Linq;
using HibernatingRhinos.Profiler.BackEnd.Bridge;
using HibernatingRhinos.Profiler.Client.Model.Statements;

namespace HibernatingRhinos.Profiler.Client.Model.Sessions
{
	/// <summary>
	/// Brings the sessions and statements that reached the back end since the last tick into the
	/// session list, their sessions and Recent statements.
	/// </summary>
	public class SessionsPoller : PollingBase
	{
		private readonly IBackendBridge bridge;
		private readonly ApplicationModel applicationModel;

		public SessionsPoller(IBackendBridge bridge, ApplicationModel applicationModel)
		{
			this.bridge = bridge;
			this.applicationModel = applicationModel;
		}

		public override void TimerTicked(object sender, EventArgs e)
		{
			var sessions = applicationModel.Navigator.Sessions.Items;
			// Sessions first: a statement is always taken after its session.
			foreach (var session in bridge.Notifications.TakeNewSessions())
				sessions.Add(new SessionModel(session));
			foreach (var statement in bridge.Notifications.TakeNewStatements())
			{
				var session = sessions.FirstOrDefault(x => x.Id == statement.SessionId);
				if (session == null)
					continue;
				var model = new StatementModel(statement);
				session.Statements.Add(model);
				applicationModel.RecentStatements.Statements.Add(model);
			}
		}
	}
}
