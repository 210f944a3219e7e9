/*
 * Rename action for the session selected in SessionPresenter. CanExecute refuses while the
 * recent-statements entry is selected or when the selection is not a SessionModel, which the cast
 * in Execute relies on. Execute records a tracking event, then opens a modal
 * RenameSessionPresenter for that session and ignores its result.
 */
using HibernatingRhinos.Profiler.Client.Model;
using HibernatingRhinos.Profiler.Client.Model.Sessions;
using HibernatingRhinos.Profiler.Client.Views;


namespace HibernatingRhinos.Profiler.Client.Commands
{
	public class RenameSession
	{
		private readonly ApplicationModel _applicationModel;

		public RenameSession(ApplicationModel applicationModel)
		{
			_applicationModel = applicationModel;
		}

		public void Execute()
		{
			var sessionModel = (SessionModel)_applicationModel.SessionPresenter.SelectedSession;

			_applicationModel.TrackingService.Track("Sessions", "Rename");

			new RenameSessionPresenter(new RenameSessionView(), sessionModel).ShowDialog();
		}
		
		public bool CanExecute()
		{
			if (_applicationModel.RecentStatements.IsSelected)
				return false;

			return _applicationModel.SessionPresenter.SelectedSession is SessionModel;
		}
	}
}
