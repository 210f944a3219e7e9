/*
 * Command that copies a session's name through SessionModel.CopySessionName; CanExecute enables it
 * only for a SessionModel parameter whose Name is not null or empty.
 */
using System.Windows.Forms;
using HibernatingRhinos.Profiler.Client.Model.Sessions;


namespace HibernatingRhinos.Profiler.Client.Commands
{
	public class CopySessionName : CommandBase
	{
		public override bool CanExecute(object parameter)
		{
			var session = parameter as SessionModel;
			return session != null && string.IsNullOrEmpty(session.Name) == false;
		}

		public override void Execute(object parameter)
		{
			var sessionModel = (SessionModel)parameter;
			sessionModel.CopySessionName();
		}
	}
}
