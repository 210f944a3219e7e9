using System;

namespace HibernatingRhinos.Profiler.Client.Views
{
	/// <summary>
	/// The window a DialogPresenter shows; tests hand in their own.
	/// </summary>
	public interface IDialogWindow : IDisposable
	{
		object DataContext { get; set; }
		string Title { get; set; }
		bool? ShowDialog();
		void Close(bool result);
	}
}
