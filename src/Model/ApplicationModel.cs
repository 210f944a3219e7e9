/*
 * Holds the client's shared state: the session list, recent statements and the session presenter,
 * built once around the bridge and the tracking service. The two clear commands pick sessions and
 * pass them to Clear. Clear removes them and their statements from the view models, then sends
 * their ids to the back end.
 */
using System.Collections.Generic;
using System.Linq;
using HibernatingRhinos.Profiler.BackEnd.Bridge;
using HibernatingRhinos.Profiler.Client.Model.Sessions;
using HibernatingRhinos.Profiler.Client.Tracking;

namespace HibernatingRhinos.Profiler.Client.Model
{
	public class ApplicationModel
	{
		private readonly IBackendBridge bridge;

		public ApplicationModel(IBackendBridge bridge, ITrackingService trackingService)
		{
			this.bridge = bridge;
			TrackingService = trackingService;
			Navigator = new Navigator();
			RecentStatements = new RecentStatementsModel();
			SessionPresenter = new SessionPresenter(RecentStatements, trackingService);
		}

		public Navigator Navigator { get; private set; }
		public RecentStatementsModel RecentStatements { get; private set; }
		public SessionPresenter SessionPresenter { get; private set; }
		public ITrackingService TrackingService { get; private set; }

		public void ClearAllButSelected()
		{
			// The selected session is matched by reference; when none is selected, every session
			// is cleared.
			Clear(Navigator.Sessions.Items.Where(session => session != SessionPresenter.SelectedSession).ToList());
		}

		public void ClearWithStarred()
		{
			Clear(Navigator.Sessions.Items.ToList());
		}

		/// <summary>
		/// The back end drops them too, so they leave the reports.
		/// </summary>
		private void Clear(List<SessionModel> sessions)
		{
			// Callers pass a copied list, since removing from Items while enumerating it would
			// throw.
			foreach (var session in sessions)
			{
				Navigator.Sessions.Items.Remove(session);
				foreach (var statement in session.Statements)
					RecentStatements.Statements.Remove(statement);
			}
			bridge.Notifications.ClearSessions(sessions.Select(session => session.Id));
		}
	}
}
