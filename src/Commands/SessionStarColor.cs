/*
 * Sets a session's star colour, but only when the first argument is a SessionModel and the second
 * a SolidColorBrush; otherwise it does nothing.
 */
using System.Windows.Media;
using HibernatingRhinos.Profiler.Client.Model.Sessions;


namespace HibernatingRhinos.Profiler.Client.Commands
{
	public class SessionStarColor
	{
		public void Execute(object parameterOne, object parameterTwo)
		{
			var session = parameterOne as SessionModel;
			var color = parameterTwo as SolidColorBrush;

			if (session != null && 
				color != null)
			{
				session.SetColorOfStar(color);
			}
		}
	}
}
