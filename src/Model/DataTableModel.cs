using System.Data;
using Caliburn.PresentationFramework;

namespace HibernatingRhinos.Profiler.Client.Model
{
	/// <summary>
	/// One result set of a query, shown as a tab.
	/// </summary>
	public class DataTableModel : PropertyChangedBase
	{
		private bool isSelected;

		public DataTableModel(DataTable table)
		{
			Table = table;
		}

		public DataTable Table { get; private set; }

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
