/*
 * Holds one captured statement with its stack trace and alerts. A new instance starts with an
 * empty stack trace and alert list, so the back end can search the frames and add alerts without
 * checking for null.
 */
using System;
using System.Collections.Generic;

namespace HibernatingRhinos.Profiler.BackEnd
{
	/// <summary>
	/// A statement as the profiled application sent it; the back end fills Method and Alerts.
	/// </summary>
	public class StatementSnapshot
	{
		public StatementSnapshot()
		{
			StackTrace = new string[0];
			Alerts = new List<StatementAlert>();
		}

		public Guid SessionId { get; set; }
		public string Text { get; set; }
		public int RowCount { get; set; }
		public double Duration { get; set; }
		public string[] StackTrace { get; set; }
		/// <summary>
		/// Null when the stack trace is empty or every frame is in an infrastructure namespace,
		/// since it takes the first frame that is not.
		/// </summary>
		public string Method { get; set; }
		public List<StatementAlert> Alerts { get; private set; }
	}

	public enum AlertSeverity
	{
		Suggestion,
		Warning,
	}

	public class StatementAlert
	{
		public StatementAlert(string title, AlertSeverity severity)
		{
			Title = title;
			Severity = severity;
		}

		public string Title { get; private set; }
		public AlertSeverity Severity { get; private set; }
	}
}
