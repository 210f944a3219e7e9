using System.Windows;
using System.Windows.Markup;
using HibernatingRhinos.Profiler.Client.Views;

namespace HibernatingRhinos.Profiler.Client.Controls
{
	/// <summary>
	/// Base of the dialog views. Their XAML declares no constructor, so this one loads it.
	/// </summary>
	public class DialogWindow : Window, IDialogWindow
	{
		public DialogWindow()
		{
			var view = this as IComponentConnector;
			if (view != null)
				view.InitializeComponent();
		}

		public void Close(bool result)
		{
			DialogResult = result;
		}

		public void Dispose()
		{
			if (IsLoaded)
				Close();
		}

		protected void Ok(object sender, RoutedEventArgs e)
		{
			Close(true);
		}
	}
}
