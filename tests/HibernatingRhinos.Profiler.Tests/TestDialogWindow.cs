using HibernatingRhinos.Profiler.Client.Views;

namespace HibernatingRhinos.Profiler.Tests
{
	/// <summary>
	/// A dialog that answers at once, as the user would with OK (true) or Cancel (false).
	/// </summary>
	public class TestDialogWindow : IDialogWindow
	{
		private readonly bool? answer;

		public TestDialogWindow(bool? answer)
		{
			this.answer = answer;
		}

		public object DataContext { get; set; }
		public string Title { get; set; }

		public bool? ShowDialog()
		{
			return answer;
		}

		public void Close(bool result)
		{
		}

		public void Dispose()
		{
		}
	}
}
