namespace HibernatingRhinos.Profiler.Client.Filtering.Filters
{
	using System.Windows.Controls;

	public partial class FilterByStarredSessionsView : UserControl
	{
		/// <summary>
		/// A check box per star colour of the starred-sessions filter.
		/// </summary>
		public FilterByStarredSessionsView()
		{
			InitializeComponent();
		}
	}
}
