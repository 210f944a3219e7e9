/*
 * Dialog code-behind; its change-connection click calls the presenter's Retry.
 */
using System.Windows;
using HibernatingRhinos.Profiler.Client.Controls;
using HibernatingRhinos.Profiler.Client.Model;

namespace HibernatingRhinos.Profiler.Client.Views
{
	public partial class QueryResultsView : DialogWindow
	{
		private void ChangeConnection(object sender, RoutedEventArgs e)
		{
			((QueryResultsPresenter)DataContext).Retry();
		}
	}
}
