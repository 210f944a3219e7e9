using System.Collections.Generic;
using System.Linq;
using Caliburn.PresentationFramework;
using HibernatingRhinos.Profiler.BackEnd.Bridge;
using HibernatingRhinos.Profiler.BackEnd.Reports;
using HibernatingRhinos.Profiler.Client.Model.Filtering;

namespace HibernatingRhinos.Profiler.Client.Model.Reports
{
	/// <summary>
	/// The statements grouped by the method that sent them, as far as the filters let them through.
	/// </summary>
	public class QueriesByMethodModel : PropertyChangedBase
	{
		private readonly IBackendBridge bridge;
		private readonly FilterServiceModel filterService;
		private readonly ApplicationModel applicationModel;
		private IList<QueryAggregation> queries;

		public QueriesByMethodModel(IBackendBridge bridge, FilterServiceModel filterService, ApplicationModel applicationModel)
		{
			this.bridge = bridge;
			this.filterService = filterService;
			this.applicationModel = applicationModel;
			filterService.PropertyChanged += (sender, e) => LoadQueries();
			LoadQueries();
		}

		public IList<QueryAggregation> Queries
		{
			get { return queries; }
			private set
			{
				queries = value;
				NotifyOfPropertyChange("Queries");
			}
		}

		public void LoadQueries()
		{
			Queries = bridge.Notifications.GetQueriesByMethod().Where(filterService.IsValidStatement).ToList();
		}

		/// <summary>
		/// Selects the session in the session list, if it is still there.
		/// </summary>
		public void GoToSession(RelatedSessionSnapshot relatedSession)
		{
			var session = applicationModel.Navigator.Sessions.Items.FirstOrDefault(x => x.Id == relatedSession.SessionId);
			if (session != null)
				applicationModel.SessionPresenter.SelectedSession = session;
		}
	}
}
