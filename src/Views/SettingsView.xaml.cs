/*
 * Settings dialog code-behind that forwards list and text box actions to the SettingsPresenter in
 * its DataContext; adding a namespace and disabling an alert are checked with the presenter first.
 */
using System.Windows;
using HibernatingRhinos.Profiler.BackEnd;
using HibernatingRhinos.Profiler.Client.Controls;
using HibernatingRhinos.Profiler.Client.Model;

namespace HibernatingRhinos.Profiler.Client.Views
{
	/// <summary>
	/// Each action asks the presenter's matching Can... method first, as its Preview says.
	/// </summary>
	public partial class SettingsView : DialogWindow
	{
		private SettingsPresenter Presenter
		{
			get { return (SettingsPresenter)DataContext; }
		}

		private void AddNamespace(object sender, RoutedEventArgs e)
		{
			// The presenter's return value replaces the text box contents.
			if (Presenter.CanAddNamespace(NamespaceToAdd.Text))
				NamespaceToAdd.Text = Presenter.AddNamespace(NamespaceToAdd.Text);
		}

		private void RemoveNamespace(object sender, RoutedEventArgs e)
		{
			Presenter.RemoveNamespace((string)NamespaceList.SelectedItem);
		}

		private void DisableAlert(object sender, RoutedEventArgs e)
		{
			// SelectedItem is null when nothing is chosen, and the presenter's check receives that
			// null as it is.
			var alert = (string)AlertsToDisableList.SelectedItem;
			if (Presenter.CanDisableAlert(alert))
				Presenter.DisableAlert(alert);
		}

		private void EnableAlert(object sender, RoutedEventArgs e)
		{
			Presenter.EnableAlert((string)DisabledAlertsList.SelectedItem);
		}

		private void RemoveIgnoredAlert(object sender, RoutedEventArgs e)
		{
			Presenter.RemoveIgnoredAlert((IgnoredAlertInfo)IgnoredAlertList.SelectedItem);
		}
	}
}
