/*
 * Toggles HasSeparator on the session selected in SessionPresenter; CanExecute refuses while the
 * recent-statements entry is selected or when the selection isn't a SessionModel, which the cast
 * in Execute relies on.
 */
using HibernatingRhinos.Profiler.Client.Model;
using HibernatingRhinos.Profiler.Client.Model.Sessions;


namespace HibernatingRhinos.Profiler.Client.Commands
{
	public class SeparateSession
	{
		private readonly ApplicationModel _applicationModel;

		public SeparateSession(ApplicationModel applicationModel)
		{
			_applicationModel = applicationModel;
		}

		public void Execute()
		{
			var session = (SessionModel)_applicationModel.SessionPresenter.SelectedSession;
			session.HasSeparator = !session.HasSeparator;
		}

		public bool CanExecute()
		{
			if (_applicationModel.RecentStatements.IsSelected)
				return false;

			return _applicationModel.SessionPresenter.SelectedSession is SessionModel;
		}
	}
}
