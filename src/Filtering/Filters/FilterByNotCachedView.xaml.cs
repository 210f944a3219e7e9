/*
 * UserControl code-behind that only loads its XAML layout via InitializeComponent.
 */
namespace HibernatingRhinos.Profiler.Client.Filtering.Filters
{
	using System.Windows.Controls;

	public partial class FilterByNotCachedView : UserControl
	{
		public FilterByNotCachedView()
		{
			InitializeComponent();
		}
	}
}
