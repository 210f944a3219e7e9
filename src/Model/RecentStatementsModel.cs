using System.Collections.ObjectModel;
using Caliburn.PresentationFramework;
using HibernatingRhinos.Profiler.Client.Model.Statements;

namespace HibernatingRhinos.Profiler.Client.Model
{
	/// <summary>
	/// The first entry of the session list: the statements of every session, as they arrive.
	/// </summary>
	public class RecentStatementsModel : PropertyChangedBase
	{
		private bool isSelected;

		public RecentStatementsModel()
		{
			Statements = new ObservableCollection<IStatementModel>();
		}

		public ObservableCollection<IStatementModel> Statements { get; private set; }

		public bool IsSelected
		{
			get { return isSelected; }
			set
			{
				isSelected = value;
				NotifyOfPropertyChange("IsSelected");
			}
		}
	}
}
