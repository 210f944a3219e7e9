/*
 * Builds the main window around the shared models. Its session list is a live-filtered view of the
 * sessions, re-evaluated when the filter set is replaced or a session's star colour changes. Menu
 * handlers open the filter, settings and queries-by-method windows, and Restart relaunches the
 * program.
 */
using System.Collections;
using System.Diagnostics;
using System.Windows;
using System.Windows.Data;
using CommonServiceLocator;
using HibernatingRhinos.Profiler.BackEnd.Bridge;
using HibernatingRhinos.Profiler.BackEnd.Profiles;
using HibernatingRhinos.Profiler.Client.Commands;
using HibernatingRhinos.Profiler.Client.Model;
using HibernatingRhinos.Profiler.Client.Model.Filtering;
using HibernatingRhinos.Profiler.Client.Model.Reports;

namespace HibernatingRhinos.Profiler.Client.Views
{
	/// <summary>
	/// The session list (Recent statements, then the sessions that pass the filters) and the
	/// selected entry's statements.
	/// </summary>
	public partial class MainWindow : Window
	{
		private readonly ApplicationModel applicationModel;
		private readonly FilterServiceModel filterService;
		private readonly QueriesByMethodModel queriesByMethod;

		public MainWindow(ApplicationModel applicationModel, FilterServiceModel filterService, IBackendBridge bridge)
		{
			this.applicationModel = applicationModel;
			this.filterService = filterService;
			queriesByMethod = new QueriesByMethodModel(bridge, filterService, applicationModel);
			InitializeComponent();
			Title = Profile.CurrentProfileDisplayName;
			DataContext = applicationModel;
			ClearAllButSelectedButton.Command = new ClearAllButSelected(applicationModel);
			ClearWithStarredButton.Command = new ClearWithStarred(applicationModel);

			// Live filtering, so starring a session shows or hides it at once.
			var sessions = new ListCollectionView((IList)applicationModel.Navigator.Sessions.Items)
				{
					Filter = session => filterService.IsValidSession((IFilterableSessionSnapshot)session),
					IsLiveFiltering = true,
				};
			// Only StarColor is watched live; changes to other session properties wait for the
			// next refresh.
			sessions.LiveFilteringProperties.Add("StarColor");
			// Fires when Filters is assigned, and re-runs the filter over all sessions.
			filterService.PropertyChanged += (sender, e) => sessions.Refresh();
			// RecentStatements always comes first and is never filtered.
			SessionList.ItemsSource = new CompositeCollection
				{
					applicationModel.RecentStatements,
					new CollectionContainer { Collection = sessions },
				};
		}

		/// <summary>
		/// Starts the program again once this one has stopped listening.
		/// </summary>
		public void Restart()
		{
			// Registered before Shutdown so that it runs during Exit and starts the program's own
			// file again.
			Application.Current.Exit += (sender, e) => Process.Start(Application.ResourceAssembly.Location);
			Application.Current.Shutdown();
		}

		private void EditFilters(object sender, RoutedEventArgs e)
		{
			// A new presenter and view on each click, sharing the filter service and the current
			// service locator.
			new EditFiltersPresenter(new EditFiltersView(), applicationModel.TrackingService, filterService, ServiceLocator.Current).ShowDialog();
		}

		private void EditSettings(object sender, RoutedEventArgs e)
		{
			new SettingsPresenter(UserSettings.Default).ShowDialog();
		}

		private void ShowQueriesByMethod(object sender, RoutedEventArgs e)
		{
			// The same model serves every queries-by-method window and is reloaded before each one
			// opens.
			queriesByMethod.LoadQueries();
			new Window
				{
					Title = "Queries by method",
					Owner = this,
					Width = 900,
					Height = 500,
					Content = queriesByMethod,
				}.Show();
		}
	}
}
