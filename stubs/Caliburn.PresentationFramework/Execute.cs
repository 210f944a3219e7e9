// Stand-in for Caliburn v1's Execute helper: runs the work on a BackgroundWorker, whose completed
// handler comes back on the caller's thread.
using System;
using System.ComponentModel;

namespace Caliburn.PresentationFramework.Invocation
{
	public static class Execute
	{
		public static void OnBackgroundThread(Action backgroundAction, RunWorkerCompletedEventHandler uiCallback)
		{
			var worker = new BackgroundWorker();
			worker.DoWork += (sender, e) => backgroundAction();
			if (uiCallback != null)
				worker.RunWorkerCompleted += uiCallback;
			worker.RunWorkerAsync();
		}
	}
}
