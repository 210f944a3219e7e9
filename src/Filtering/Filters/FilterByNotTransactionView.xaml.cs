/*
 * UserControl code-behind whose constructor only loads its XAML layout through
 * InitializeComponent.
 */
namespace HibernatingRhinos.Profiler.Client.Filtering.Filters
{
	using System.Windows.Controls;

	public partial class FilterByNotTransactionView : UserControl
	{
		public FilterByNotTransactionView()
		{
			InitializeComponent();
		}
	}
}
