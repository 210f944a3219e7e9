/*
 * Shows one session's statements through a CollectionViewSource that keeps only statements every
 * filter accepts. It forwards the results and query plan actions to the SessionPresenter in its
 * DataContext, each only when CanShowStatement allows it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Caliburn.Micro;
using HibernatingRhinos.Profiler.BackEnd.Bridge;
using HibernatingRhinos.Profiler.Client.Model;
using HibernatingRhinos.Profiler.Client.Model.Filtering;

namespace HibernatingRhinos.Profiler.Client.Views
{
	public partial class SessionView : UserControl
	{
		/// <summary>
		/// Resolved when the view is built, so the filter service must already be registered, as
		/// App does before showing any window.
		/// </summary>
		private readonly FilterServiceModel filterService = IoC.Get<FilterServiceModel>();

		public SessionView()
		{
			InitializeComponent();
			var statements = (CollectionViewSource)Resources["Statements"];
			filterService.PropertyChanged += (sender, e) =>
				{
					// View stays null until the source is set, so a filter change before then is
					// skipped.
					if (statements.View != null)
						statements.View.Refresh();
				};
		}

		private SessionPresenter Presenter
		{
			get { return (SessionPresenter)DataContext; }
		}

		private void FilterStatement(object sender, FilterEventArgs e)
		{
			e.Accepted = filterService.IsValidStatement((IFilterableStatementSnapshot)e.Item);
		}

		private void ShowResults(object sender, RoutedEventArgs e)
		{
			if (Presenter.CanShowStatement())
				Presenter.ShowResults();
		}

		private void ShowQueryPlan(object sender, RoutedEventArgs e)
		{
			if (Presenter.CanShowStatement())
				Presenter.ShowQueryPlan();
		}
	}
}
