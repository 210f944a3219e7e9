/*
 * Code-behind for the Cosmos query metrics view; only initializes its XAML.
 */
using System.Windows.Controls;

namespace HibernatingRhinos.Profiler.Client.Statements.Cosmos
{
	public partial class CosmosQueryMetricsView: UserControl
	{
		public CosmosQueryMetricsView()
		{
			InitializeComponent();
		}
	}
}
