using System;
using System.Windows.Threading;

namespace HibernatingRhinos.Profiler.Client.Model
{
	/// <summary>
	/// Calls TimerTicked on the UI thread twice a second once started.
	/// </summary>
	public abstract class PollingBase
	{
		private DispatcherTimer timer;

		public void Start()
		{
			timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
			timer.Tick += TimerTicked;
			timer.Start();
		}

		public abstract void TimerTicked(object sender, EventArgs e);
	}
}
