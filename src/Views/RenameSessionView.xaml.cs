/*
 * Dialog code-behind: the rename click applies the new name through the presenter, then closes the
 * dialog.
 */
using System.Windows;
using HibernatingRhinos.Profiler.Client.Controls;
using HibernatingRhinos.Profiler.Client.Model;

namespace HibernatingRhinos.Profiler.Client.Views
{
	public partial class RenameSessionView : DialogWindow
	{
		private void Rename(object sender, RoutedEventArgs e)
		{
			((RenameSessionPresenter)DataContext).RenameSession();
			Close(true);
		}
	}
}
