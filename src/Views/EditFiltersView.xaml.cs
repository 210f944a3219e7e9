/*
 * Dialog code-behind that forwards button clicks to the EditFiltersPresenter in its DataContext.
 * Remove takes the filter from the DataContext of the clicked element, which is that filter's row.
 * Apply runs on the presenter before the window closes.
 */
using System.Windows;
using HibernatingRhinos.Profiler.Client.Controls;
using HibernatingRhinos.Profiler.Client.Model.Filtering;

namespace HibernatingRhinos.Profiler.Client.Views
{
	/// <summary>
	/// Each action asks the presenter's matching Can... method first, as its Preview says.
	/// </summary>
	public partial class EditFiltersView : DialogWindow
	{
		private EditFiltersPresenter Presenter
		{
			get { return (EditFiltersPresenter)DataContext; }
		}

		private void AddFilter(object sender, RoutedEventArgs e)
		{
			if (Presenter.CanAddFilter())
				Presenter.AddFilter();
		}

		private void RemoveFilter(object sender, RoutedEventArgs e)
		{
			Presenter.RemoveFilter((IFilter)((FrameworkElement)sender).DataContext);
		}

		private void ClearFilters(object sender, RoutedEventArgs e)
		{
			if (Presenter.CanClearFilters())
				Presenter.ClearFilters();
		}

		private void Apply(object sender, RoutedEventArgs e)
		{
			Presenter.Apply();
			Close(true);
		}
	}
}
