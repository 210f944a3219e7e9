/*
 * Command that toggles a session's star; a parameter that is not a SessionModel is ignored.
 */
using HibernatingRhinos.Profiler.Client.Model.Sessions;


namespace HibernatingRhinos.Profiler.Client.Commands
{
	public class SessionStarring : CommandBase
	{
		public override void Execute(object parameter)
		{
			var session = parameter as SessionModel;
			if (session != null)
				session.ToggleStarring();
		}
	}
}
