/*
 * Computes the selected tab index from the session presenter and the selected statement, and
 * writes user tab changes back to the application's session presenter. Reading the index can also
 * change it: tab 1 falls back to tab 0 when the statement has no alerts.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using HibernatingRhinos.Profiler.Client.Model;
using HibernatingRhinos.Profiler.Client.Model.Statements;
using CommonServiceLocator;

namespace HibernatingRhinos.Profiler.Client.Converters
{
	[ValueConversion(typeof(object[]), typeof(int))]
	public class TabIndexConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			SessionPresenter sessionPresenter = (SessionPresenter)values[0];
			var selectedStatement = values[1] as IStatementModel;
			// The reset happens only when a statement is selected, it has zero alerts and tab 1 is
			// showing; a null or non-statement second value leaves the index as it is.
			if (selectedStatement != null && selectedStatement.Alerts.Count == 0 && sessionPresenter.SelectedTabIndex == 1)
			{
				sessionPresenter.SelectedTabIndex = 0;
			}
			return sessionPresenter.SelectedTabIndex;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			// This writes to the presenter from the service locator, not to values[0]; returning
			// null gives the binding no source values to update.
			ServiceLocator.Current.GetInstance<ApplicationModel>().SessionPresenter.SelectedTabIndex = System.Convert.ToInt32(value);
			return null;
		}
	}
}
