/*
 * Five alert rules, each a Check that returns a severity or null. The two repeat rules count
 * identical texts in the session and differ only in the leading keyword and severity. The row rule
 * grades by two thresholds, and the other two count statements per session and joins per
 * statement.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace HibernatingRhinos.Profiler.BackEnd
{
	public class SelectNPlusOneProcessor : AbstractStatementProcessor
	{
		public SelectNPlusOneProcessor() : base("Select N+1")
		{
		}

		protected override AlertSeverity? Check(IList<StatementSnapshot> sessionStatements, StatementSnapshot statement, ProfilerConfiguration configuration)
		{
			// With the default of 10, the eleventh identical select in a session is the first to
			// warn, and every later copy warns too.
			if (StartsWithAny(statement, "select") && CountSameText(sessionStatements, statement) > configuration.MaxRepeatedStatementsForSelectNPlusOne)
				return AlertSeverity.Warning;
			return null;
		}
	}

	public class UseStatementBatchingProcessor : AbstractStatementProcessor
	{
		public UseStatementBatchingProcessor() : base("Use statement batching")
		{
		}

		protected override AlertSeverity? Check(IList<StatementSnapshot> sessionStatements, StatementSnapshot statement, ProfilerConfiguration configuration)
		{
			if (StartsWithAny(statement, "insert", "update", "delete") && CountSameText(sessionStatements, statement) > configuration.MaxRepeatedStatementsForUsingStatementBatching)
				return AlertSeverity.Suggestion;
			return null;
		}
	}

	public class ExcessiveRowCountProcessor : AbstractStatementProcessor
	{
		public ExcessiveRowCountProcessor() : base("Excessive number of rows returned")
		{
		}

		protected override AlertSeverity? Check(IList<StatementSnapshot> sessionStatements, StatementSnapshot statement, ProfilerConfiguration configuration)
		{
			// The warning test runs first, so above 1000 rows only a warning is added, never both.
			if (statement.RowCount > configuration.MaxRowCountForExcessiveRowCountWarning)
				return AlertSeverity.Warning;
			if (statement.RowCount > configuration.MaxRowCountForExcessiveRowCountSuggestion)
				return AlertSeverity.Suggestion;
			return null;
		}
	}

	public class TooManyStatementsPerSessionProcessor : AbstractStatementProcessor
	{
		public TooManyStatementsPerSessionProcessor() : base("Too many database calls per session")
		{
		}

		protected override AlertSeverity? Check(IList<StatementSnapshot> sessionStatements, StatementSnapshot statement, ProfilerConfiguration configuration)
		{
			// The count includes the statement itself, so with 30 allowed the 31st statement and
			// every one after it warns.
			if (sessionStatements.Count > configuration.MaxNumberOfStatementsPerSession)
				return AlertSeverity.Warning;
			return null;
		}
	}

	public class TooManyJoinsProcessor : AbstractStatementProcessor
	{
		/// <summary>
		/// Word boundaries count "JOIN" in "LEFT OUTER JOIN" once and skip words like "joined";
		/// eight joins pass the default of 7.
		/// </summary>
		private static readonly Regex join = new Regex(@"\bjoin\b", RegexOptions.IgnoreCase);

		public TooManyJoinsProcessor() : base("Too many joins")
		{
		}

		protected override AlertSeverity? Check(IList<StatementSnapshot> sessionStatements, StatementSnapshot statement, ProfilerConfiguration configuration)
		{
			if (join.Matches(statement.Text).Count > configuration.MaxNumberOfJoinsPerStatement)
				return AlertSeverity.Suggestion;
			return null;
		}
	}
}
