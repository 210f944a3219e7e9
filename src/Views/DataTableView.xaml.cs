/*
 * Code-behind that only loads the control's XAML.
 */
using System.Windows.Controls;

namespace HibernatingRhinos.Profiler.Client.Views
{
	public partial class DataTableView : UserControl
	{
		public DataTableView()
		{
			InitializeComponent();
		}
	}
}
