/*
 * Command that copies a session's URL through SessionModel.CopySessionUrl; CanExecute enables it
 * only for a SessionModel parameter whose Url is not null or empty.
 */
using HibernatingRhinos.Profiler.Client.Model.Sessions;


namespace HibernatingRhinos.Profiler.Client.Commands
{
	public class CopySessionUrl : CommandBase
	{
		public override bool CanExecute(object parameter)
		{
			var session = parameter as SessionModel;
			return session != null && string.IsNullOrEmpty(session.Url) == false;
		}

		public override void Execute(object parameter)
		{
			var sessionModel = (SessionModel)parameter;
			sessionModel.CopySessionUrl();
		}
	}
}
