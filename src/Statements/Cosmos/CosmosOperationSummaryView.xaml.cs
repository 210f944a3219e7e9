/*
 * Code-behind for the Cosmos operation summary view; only initializes its XAML components.
 */
using System.Windows.Controls;

namespace HibernatingRhinos.Profiler.Client.Statements.Cosmos
{
	public partial class CosmosOperationSummaryView : UserControl
	{
		public CosmosOperationSummaryView()
		{
			InitializeComponent();
		}
	}
}
