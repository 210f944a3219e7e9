/*
 * Counts of statements and alerts for one open session, keyed by SessionId.
 */
using System;

namespace HibernatingRhinos.Profiler.BackEnd.Bridge
{
	public class OpenSessionStatistics
	{
		public Guid SessionId { get; set; }
		public int NumberOfStatements { get; set; }
		public int NumberOfAlerts { get; set; }
	}
}
