// Send stands in for the maker's error-report server, which cannot be had here: it writes the
// report to the log.
using System;
using System.Windows;
using HibernatingRhinos.Profiler.Client.Controls;
using log4net;

namespace HibernatingRhinos.Profiler.Client.Host.ErrorReporting
{
	public partial class ErrorReportView : DialogWindow
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(ErrorReportView));

		private void Send(object sender, RoutedEventArgs e)
		{
			var user = (ReportingUserInfoModel)DataContext;
			if (user["Email"] != null)
				return;
			log.ErrorFormat("Error report from '{0}':{1}{2}", user.Email, Environment.NewLine, ExceptionText.Text);
			Close(true);
		}
	}
}
