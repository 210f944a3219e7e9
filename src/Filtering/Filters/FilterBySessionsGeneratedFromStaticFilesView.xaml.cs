/*
 * UserControl code-behind whose constructor does nothing but load its XAML layout through
 * InitializeComponent.
 */
namespace HibernatingRhinos.Profiler.Client.Filtering.Filters
{
	using System.Windows.Controls;

	public partial class FilterBySessionsGeneratedFromStaticFilesView : UserControl
	{
		public FilterBySessionsGeneratedFromStaticFilesView()
		{
			InitializeComponent();
		}
	}
}
