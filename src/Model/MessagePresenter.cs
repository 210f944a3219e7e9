/*
 * Dialog presenter that holds one text message for a message-box view and raises a change
 * notification each time the message is set.
 */
using System.Windows.Controls;
using HibernatingRhinos.Profiler.Client.Views;

namespace HibernatingRhinos.Profiler.Client.Model
{
	public class MessagePresenter : DialogPresenter
	{
		public MessagePresenter(IDialogWindow view) : base(view)
		{
		}

		public MessagePresenter() : this(new MessageBoxView())
		{
		}

		private string _message;

		public string Message
		{
			get { return _message; }
			set
			{
				_message = value;
				NotifyOfPropertyChange("Message");
			}
		}
	}
}
