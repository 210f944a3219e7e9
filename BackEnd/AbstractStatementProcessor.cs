/*
 * Runs a fixed set of alert rules over each statement of a session. Process first drops any rule
 * whose title the configuration disables, or that is ignored for this exact statement text. It
 * then asks the subclass's Check for a severity and adds a StatementAlert under the rule's title
 * when one comes back. Subclasses share two helpers, one for leading keywords and one for counting
 * repeated texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HibernatingRhinos.Profiler.BackEnd
{
	/// <summary>
	/// Raises one alert, under its title, on a statement that passes its threshold.
	/// </summary>
	public abstract class AbstractStatementProcessor
	{
		/// <summary>
		/// AllAlerts yields these processors' titles in this same order.
		/// </summary>
		public static readonly AbstractStatementProcessor[] Processors =
			{
				new SelectNPlusOneProcessor(),
				new UseStatementBatchingProcessor(),
				new ExcessiveRowCountProcessor(),
				new TooManyStatementsPerSessionProcessor(),
				new TooManyJoinsProcessor(),
			};

		public static IEnumerable<string> AllAlerts
		{
			get { return Processors.Select(processor => processor.Title); }
		}

		protected AbstractStatementProcessor(string title)
		{
			Title = title;
		}

		public string Title { get; private set; }

		/// <summary>
		/// The session's statements end with the statement itself.
		/// </summary>
		public void Process(IList<StatementSnapshot> sessionStatements, StatementSnapshot statement, ProfilerConfiguration configuration)
		{
			if (configuration.DisabledAlerts.Contains(Title))
				return;
			// An ignore entry applies only when both its title and the whole statement text match
			// exactly.
			if (configuration.IgnoredAlertsOnStatements.Any(x => x.AlertTitle == Title && x.StatementText == statement.Text))
				return;
			var severity = Check(sessionStatements, statement, configuration);
			if (severity != null)
				statement.Alerts.Add(new StatementAlert(Title, severity.Value));
		}

		/// <summary>
		/// Return null for no alert, or the severity to attach.
		/// </summary>
		protected abstract AlertSeverity? Check(IList<StatementSnapshot> sessionStatements, StatementSnapshot statement, ProfilerConfiguration configuration);

		protected static bool StartsWithAny(StatementSnapshot statement, params string[] keywords)
		{
			// Leading whitespace is trimmed and case ignored, so "  SELECT ..." passes a "select"
			// test; this is a prefix test on the text.
			var text = statement.Text.TrimStart();
			return keywords.Any(keyword => text.StartsWith(keyword, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Counts exact, case-sensitive text matches, the statement itself included since it ends
		/// the list; the eleventh identical text in a session gives 11.
		/// </summary>
		protected static int CountSameText(IList<StatementSnapshot> sessionStatements, StatementSnapshot statement)
		{
			return sessionStatements.Count(x => x.Text == statement.Text);
		}
	}
}
