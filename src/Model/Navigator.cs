/*
 * Keeps sessions in an ObservableCollection, so bound lists and MainWindow's filtered view see
 * sessions as they are added or removed.
 */
using System.Collections.ObjectModel;
using HibernatingRhinos.Profiler.Client.Model.Sessions;

namespace HibernatingRhinos.Profiler.Client.Model
{
	public class Navigator
	{
		public Navigator()
		{
			Sessions = new SessionListModel();
		}

		public SessionListModel Sessions { get; private set; }
	}

	public class SessionListModel
	{
		public SessionListModel()
		{
			Items = new ObservableCollection<SessionModel>();
		}

		public ObservableCollection<SessionModel> Items { get; private set; }
	}
}
