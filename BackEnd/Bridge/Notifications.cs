using System;
using System.Collections.Generic;
using System.Linq;
using HibernatingRhinos.Profiler.BackEnd.Profiles;
using HibernatingRhinos.Profiler.BackEnd.Reports;

namespace HibernatingRhinos.Profiler.BackEnd.Bridge
{
	/// <summary>
	/// Keeps the sessions and statements that the profiled application sent, and hands the client
	/// what is new since it last asked. Events arrive on the socket threads, the client reads on
	/// its own, so every member takes the lock.
	/// </summary>
	public class Notifications
	{
		private readonly object locker = new object();
		private readonly ProfilerConfiguration configuration;
		private readonly List<SessionSnapshot> sessions = new List<SessionSnapshot>();
		private List<SessionSnapshot> newSessions = new List<SessionSnapshot>();
		private List<StatementSnapshot> newStatements = new List<StatementSnapshot>();
		private readonly HashSet<SessionSnapshot> closedAndReported = new HashSet<SessionSnapshot>();
		private int sessionCount;

		public Notifications(ProfilerConfiguration configuration)
		{
			this.configuration = configuration;
		}

		public void OpenSession(Guid id, string name, string url)
		{
			lock (locker)
			{
				sessionCount++;
				// The client translates the token, so a renamed profile words it its own way.
				var session = new SessionSnapshot(id, string.IsNullOrEmpty(name) ? "[[session]] #" + sessionCount : name, url);
				sessions.Add(session);
				newSessions.Add(session);
			}
		}

		public void CloseSession(Guid id)
		{
			lock (locker)
			{
				foreach (var session in sessions.Where(x => x.Id == id))
					session.IsOpen = false;
			}
		}

		/// <summary>
		/// A statement of a session that was never opened, or was cleared, is dropped.
		/// </summary>
		public void AddStatement(StatementSnapshot statement)
		{
			lock (locker)
			{
				var session = sessions.FirstOrDefault(x => x.Id == statement.SessionId);
				if (session == null)
					return;
				statement.Method = statement.StackTrace.FirstOrDefault(frame => IsInfrastructure(frame) == false);
				session.Statements.Add(statement);
				foreach (var processor in AbstractStatementProcessor.Processors)
					processor.Process(session.Statements, statement, configuration);
				newStatements.Add(statement);
			}
		}

		/// <summary>
		/// A frame reads "Namespace.Type.Method"; its namespace is what stands before the type.
		/// </summary>
		private bool IsInfrastructure(string frame)
		{
			var typeName = frame.Substring(0, Math.Max(frame.LastIndexOf('.'), 0));
			var ns = typeName.Substring(0, Math.Max(typeName.LastIndexOf('.'), 0));
			return configuration.InfrastructureNamespaces.Any(x => ns == x || ns.StartsWith(x + "."));
		}

		public SessionSnapshot[] TakeNewSessions()
		{
			lock (locker)
			{
				var taken = newSessions.ToArray();
				newSessions = new List<SessionSnapshot>();
				return taken;
			}
		}

		public StatementSnapshot[] TakeNewStatements()
		{
			lock (locker)
			{
				var taken = newStatements.ToArray();
				newStatements = new List<StatementSnapshot>();
				return taken;
			}
		}

		/// <summary>
		/// Open sessions, and a closed one until the client has taken it and been handed its final
		/// counts once, so a session that opens and closes within one tick still gets them.
		/// </summary>
		public IEnumerable<OpenSessionStatistics> GetOpenSessionStatistics()
		{
			lock (locker)
			{
				var reported = sessions.Where(x => x.IsOpen || closedAndReported.Contains(x) == false).ToList();
				foreach (var session in reported.Where(x => x.IsOpen == false && newSessions.Contains(x) == false))
					closedAndReported.Add(session);
				return reported
					.Select(x => new OpenSessionStatistics
						{
							SessionId = x.Id,
							NumberOfStatements = x.Statements.Count,
							NumberOfAlerts = x.Statements.Sum(statement => statement.Alerts.Count),
						})
					.ToList();
			}
		}

		/// <summary>
		/// One row per method and statement text, over the sessions still kept.
		/// </summary>
		public QueryAggregation[] GetQueriesByMethod()
		{
			lock (locker)
			{
				return sessions
					.SelectMany(session => session.Statements.Select(statement => new { session, statement }))
					.GroupBy(x => new { x.statement.Method, x.statement.Text })
					.Select(group => new QueryAggregation
						{
							Method = group.Key.Method,
							Text = group.Key.Text,
							Count = group.Count(),
							RelatedSessions = group.Select(x => x.session).Distinct()
								.Select(session => new RelatedSessionSnapshot { SessionId = session.Id, Name = Profile.Current.Translate(session.Name) })
								.ToList(),
						})
					.ToArray();
			}
		}

		public void ClearSessions(IEnumerable<Guid> ids)
		{
			var cleared = new HashSet<Guid>(ids);
			lock (locker)
			{
				sessions.RemoveAll(x => cleared.Contains(x.Id));
				closedAndReported.RemoveWhere(x => cleared.Contains(x.Id));
			}
		}
	}
}
