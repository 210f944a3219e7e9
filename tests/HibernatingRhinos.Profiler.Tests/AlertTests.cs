/*
 * Checks that each alert rule stays quiet at its configured limit and fires once the limit is
 * passed. Send gives every call its own bridge and session, builds statements shaped for one rule,
 * feeds them through Notifications.AddStatement, and returns the last one so its Alerts can be
 * read. Configuration sets the limits low, so two statements sit at a limit and three pass it.
 */
using System;
using System.Linq;
using HibernatingRhinos.Profiler.BackEnd;
using Xunit;

namespace HibernatingRhinos.Profiler.Tests
{
	public class AlertTests
	{
		private static ProfilerConfiguration Configuration()
		{
			// Every limit is 2 except the row-count warning, which is 5. That spread lets one rule
			// show both severities: 3 to 5 rows give a suggestion, and 6 gives a warning.
			return new ProfilerConfiguration
				{
					MaxRepeatedStatementsForSelectNPlusOne = 2,
					MaxRepeatedStatementsForUsingStatementBatching = 2,
					MaxRowCountForExcessiveRowCountSuggestion = 2,
					MaxRowCountForExcessiveRowCountWarning = 5,
					MaxNumberOfStatementsPerSession = 2,
					MaxNumberOfJoinsPerStatement = 2,
				};
		}

		/// <summary>
		/// Sends the statements that bring the rule to the given count; the last one is returned.
		/// </summary>
		private static StatementSnapshot Send(ProfilerConfiguration configuration, string alert, int count)
		{
			var notifications = new BackendBridge(configuration).Notifications;
			var sessionId = Guid.NewGuid();
			notifications.OpenSession(sessionId, null, null);
			// The default shape is count copies of the same parameterized select, which is what
			// the Select N+1 rule counts.
			var statements = Enumerable.Range(1, count).Select(i => BackEndTests.Statement(sessionId, "select * from Orders where Id = @p0")).ToList();
			switch (alert)
			{
				case "Use statement batching":
					statements.ForEach(x => x.Text = "insert into Orders (Id) values (@p0)");
					break;
				case "Too many database calls per session":
					// Each statement is a distinct object, so IndexOf gives its position and the
					// texts become "select 0", "select 1", and so on. Only the per-session count
					// grows, and no text repeats.
					statements.ForEach(x => x.Text = "select " + statements.IndexOf(x));
					break;
				case "Excessive number of rows returned":
					// The row rule needs a single statement. Its RowCount carries count, so a
					// count of 3 gives one statement of 3 rows, one past the limit of 2.
					statements = statements.Take(1).ToList();
					statements[0].RowCount = count;
					break;
				case "Too many joins":
					statements = statements.Take(1).ToList();
					// A count of 3 gives "select * from a join b1 on 1 = 1 join b2 on 1 = 1 join
					// b3 on 1 = 1", which has three joins against a limit of 2.
					statements[0].Text = "select * from a" + string.Concat(Enumerable.Range(1, count).Select(i => " join b" + i + " on 1 = 1"));
					break;
			}
			statements.ForEach(notifications.AddStatement);
			return statements.Last();
		}

		[Theory]
		[InlineData("Select N+1")]
		[InlineData("Use statement batching")]
		[InlineData("Excessive number of rows returned")]
		[InlineData("Too many database calls per session")]
		[InlineData("Too many joins")]
		public void EachRuleRaisesItsAlertJustPastItsThreshold(string alert)
		{
			// The title must be one of AllAlerts, so a misspelled case can't pass just because
			// nothing matches it.
			Assert.Contains(alert, AbstractStatementProcessor.AllAlerts);
			Assert.DoesNotContain(Send(Configuration(), alert, 2).Alerts, x => x.Title == alert);
			Assert.Contains(Send(Configuration(), alert, 3).Alerts, x => x.Title == alert);
		}

		[Fact]
		public void ExcessiveRowsWarnPastTheWarningLimit()
		{
			// Five rows pass the suggestion limit of 2 but not the warning limit of 5, so the
			// result is Suggestion. Six rows pass 5, so the result is Warning. Single also shows
			// that only one alert is raised.
			Assert.Equal(AlertSeverity.Suggestion, Send(Configuration(), "Excessive number of rows returned", 5).Alerts.Single().Severity);
			Assert.Equal(AlertSeverity.Warning, Send(Configuration(), "Excessive number of rows returned", 6).Alerts.Single().Severity);
		}

		[Fact]
		public void DisabledAndIgnoredAlertsAreNotRaised()
		{
			var disabled = Configuration();
			disabled.DisabledAlerts.Add("Select N+1");
			// A disabled alert is dropped by its title alone, whatever the statement text.
			Assert.DoesNotContain(Send(disabled, "Select N+1", 3).Alerts, x => x.Title == "Select N+1");

			var ignored = Configuration();
			ignored.IgnoredAlertsOnStatements.Add(new IgnoredAlertInfo { AlertTitle = "Select N+1", StatementText = "select * from Orders where Id = @p0" });
			var statement = Send(ignored, "Select N+1", 3);
			Assert.DoesNotContain(statement.Alerts, x => x.Title == "Select N+1");
			// Ignoring matches on both the title and the statement text, so only Select N+1 is
			// suppressed. The three statements still exceed MaxNumberOfStatementsPerSession of 2,
			// so the per-session alert still appears.
			Assert.Contains(statement.Alerts, x => x.Title == "Too many database calls per session");
		}
	}
}
