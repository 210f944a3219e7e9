/*
 * Dialog code-behind that passes its button and selection events to the QueryPlanModel in its
 * DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using HibernatingRhinos.Profiler.Client.Controls;
using HibernatingRhinos.Profiler.Client.Model.QueryPlan;

namespace HibernatingRhinos.Profiler.Client.Views.QueryPlan
{
	public partial class QueryPlanView : DialogWindow
	{
		private QueryPlanModel Model
		{
			get { return (QueryPlanModel)DataContext; }
		}

		private void LoadQueryPlan(object sender, RoutedEventArgs e)
		{
			Model.LoadQueryPlan();
		}

		private void ToggleZoomPanel(object sender, RoutedEventArgs e)
		{
			Model.ToggleZoomPanel();
		}

		private void SelectedStepChanged(object sender, SelectionChangedEventArgs e)
		{
			// SelectedItem is null when the selection clears, and that null is passed on as it is.
			Model.SelectedStepChanged((QueryPlanStepModel)((ListBox)sender).SelectedItem);
		}
	}
}
