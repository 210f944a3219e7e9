using System.Diagnostics;


namespace HibernatingRhinos.Profiler.Client.Commands
{
	/// <summary>
	/// Hands the string to Process.Start. A non-string parameter throws inside the catch and is
	/// swallowed.
	/// </summary>
	public class VisitUrl : CommandBase
	{
		public override void Execute(object parameter)
		{
			try
			{
				Process.Start((string) parameter);
			}
			catch
			{
				// happens if he doesn't have any browser configured, ignoring
			}
		}

		public override bool CanExecute(object parameter)
		{
			return true;
		}
	}
}
