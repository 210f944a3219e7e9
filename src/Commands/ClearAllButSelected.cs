/*
 * WPF command that ignores its parameter and calls ApplicationModel.ClearAllButSelected;
 * CommandBase keeps it always enabled.
 */
using HibernatingRhinos.Profiler.Client.Model;


namespace HibernatingRhinos.Profiler.Client.Commands
{
	public class ClearAllButSelected : CommandBase
	{
		private readonly ApplicationModel model;

		public ClearAllButSelected(ApplicationModel model)
		{
			this.model = model;
		}

		public override void Execute(object parameter)
		{
			model.ClearAllButSelected();
		}
	}
}
