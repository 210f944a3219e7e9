using System.Collections.ObjectModel;
using Caliburn.PresentationFramework;
using HibernatingRhinos.Profiler.Client.Model.QueryPlan;
using HibernatingRhinos.Profiler.Client.Model.Sessions;
using HibernatingRhinos.Profiler.Client.Model.Statements;
using HibernatingRhinos.Profiler.Client.Services;
using HibernatingRhinos.Profiler.Client.Tracking;

namespace HibernatingRhinos.Profiler.Client.Model
{
	/// <summary>
	/// The selected entry of the session list, its statements and the selected statement. Tab 0
	/// shows the statement's details, 1 its alerts, 2 its stack trace.
	/// </summary>
	public class SessionPresenter : PropertyChangedBase
	{
		private readonly RecentStatementsModel recentStatements;
		private readonly ITrackingService trackingService;
		private object selectedSession;
		private IStatementModel selectedStatement;
		private int selectedTabIndex;

		public SessionPresenter(RecentStatementsModel recentStatements, ITrackingService trackingService)
		{
			this.recentStatements = recentStatements;
			this.trackingService = trackingService;
		}

		/// <summary>
		/// A SessionModel, or the Recent statements entry.
		/// </summary>
		public object SelectedSession
		{
			get { return selectedSession; }
			set
			{
				selectedSession = value;
				recentStatements.IsSelected = value == recentStatements;
				NotifyOfPropertyChange("SelectedSession");
				NotifyOfPropertyChange("Statements");
				SelectedStatement = null;
			}
		}

		public ObservableCollection<IStatementModel> Statements
		{
			get
			{
				var session = selectedSession as SessionModel;
				if (session != null)
					return session.Statements;
				return recentStatements.IsSelected ? recentStatements.Statements : null;
			}
		}

		public IStatementModel SelectedStatement
		{
			get { return selectedStatement; }
			set
			{
				selectedStatement = value;
				NotifyOfPropertyChange("SelectedStatement");
			}
		}

		public int SelectedTabIndex
		{
			get { return selectedTabIndex; }
			set
			{
				selectedTabIndex = value;
				NotifyOfPropertyChange("SelectedTabIndex");
			}
		}

		public bool CanShowStatement()
		{
			return SelectedStatement is StatementModel;
		}

		/// <summary>
		/// The dialog opens when the query runs or its error is to be shown, not when the user
		/// gives no connection.
		/// </summary>
		public void ShowResults()
		{
			var presenter = new QueryResultsPresenter(new QueryExecuter(((StatementModel)SelectedStatement).Snapshot), trackingService);
			if (presenter.ExecuteQuery() || presenter.Exception != null)
				presenter.ShowDialog();
		}

		/// <summary>
		/// The dialog opens even without a plan, so that one can be loaded from a file.
		/// </summary>
		public void ShowQueryPlan()
		{
			var model = new QueryPlanModel(SelectedStatement, trackingService);
			model.GetQueryPlan();
			model.ShowDialog();
		}
	}
}
