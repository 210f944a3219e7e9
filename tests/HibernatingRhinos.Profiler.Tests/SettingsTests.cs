/*
 * Checks that the settings dialog writes edits to the file only when confirmed, and that the
 * error-report email is validated. Edit seeds the temp file with one ignored alert and opens a
 * presenter on a fresh UserSettings. It then changes every value, reads the file, and shows the
 * dialog through a stub that returns the given answer. The edits are expected to stay in the
 * presenter until the dialog is confirmed.
 */
using System;
using System.IO;
using System.Linq;
using HibernatingRhinos.Profiler.BackEnd;
using HibernatingRhinos.Profiler.Client.Host.ErrorReporting;
using HibernatingRhinos.Profiler.Client.Model;
using Xunit;

namespace HibernatingRhinos.Profiler.Tests
{
	public class SettingsTests
	{
		private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

		/// <summary>
		/// Edits every value and answers the dialog; returns the file as it was before.
		/// </summary>
		private string Edit(bool answer)
		{
			var settings = new UserSettings(path);
			// The seeded entry gives RemoveIgnoredAlert exactly one entry, as Single requires.
			settings.Configuration.IgnoredAlertsOnStatements.Add(new IgnoredAlertInfo { AlertTitle = "Too many joins", StatementText = "select 1" });
			settings.Save();
			var presenter = new SettingsPresenter(new TestDialogWindow(answer), new UserSettings(path));
			presenter.AutoUpdate = false;
			presenter.AvoidTrackingFeaturesUsage = true;
			presenter.MaxRepeatedStatementsForSelectNPlusOne = 11;
			presenter.MaxRowCountForExcessiveRowCountSuggestion = 12;
			presenter.MaxRowCountForExcessiveRowCountWarning = 13;
			presenter.MaxRepeatedStatementsForUsingStatementBatching = 14;
			presenter.MaxNumberOfStatementsPerSession = 15;
			presenter.MaxNumberOfJoinsPerStatement = 16;
			presenter.AddNamespace("Shop.Infrastructure");
			presenter.RemoveNamespace("Microsoft");
			presenter.DisableAlert("Too many joins");
			presenter.RemoveIgnoredAlert(presenter.IgnoredAlerts.Single());
			// The file is read after the edits but before ShowDialog, so a cancel must leave the
			// file exactly as the edits alone left it.
			var before = File.ReadAllText(path);
			presenter.ShowDialog();
			return before;
		}

		[Fact]
		public void OkWritesEveryEditedValueToTheSettingsFile()
		{
			Edit(true);

			var saved = new UserSettings(path);
			Assert.False(saved.AutoUpdate);
			Assert.True(saved.AvoidTrackingFeaturesUsage);
			var configuration = saved.Configuration;
			Assert.Equal(new[] { 11, 12, 13, 14, 15, 16 }, new[]
				{
					configuration.MaxRepeatedStatementsForSelectNPlusOne, configuration.MaxRowCountForExcessiveRowCountSuggestion,
					configuration.MaxRowCountForExcessiveRowCountWarning, configuration.MaxRepeatedStatementsForUsingStatementBatching,
					configuration.MaxNumberOfStatementsPerSession, configuration.MaxNumberOfJoinsPerStatement,
				});
			// The expected list has Microsoft removed and the added namespace after System.
			Assert.Equal(new[] { "System", "Shop.Infrastructure" }, configuration.InfrastructureNamespaces);
			Assert.Equal(new[] { "Too many joins" }, configuration.DisabledAlerts);
			Assert.Empty(configuration.IgnoredAlertsOnStatements);
		}

		[Fact]
		public void CancelLeavesTheFileAsItWas()
		{
			var before = Edit(false);

			Assert.Equal(before, File.ReadAllText(path));
		}

		[Fact]
		public void DisablingAnAlertMovesItOutOfTheAlertsToDisable()
		{
			var presenter = new SettingsPresenter(new TestDialogWindow(false), new UserSettings(path));
			// With nothing disabled, AlertsToDisable equals AllAlerts in the same order. Disabling
			// moves an alert into DisabledAlerts, and enabling puts it back.
			Assert.Equal(AbstractStatementProcessor.AllAlerts, presenter.AlertsToDisable);

			presenter.DisableAlert("Select N+1");
			Assert.DoesNotContain("Select N+1", presenter.AlertsToDisable);
			Assert.Equal(new[] { "Select N+1" }, presenter.DisabledAlerts);

			presenter.EnableAlert("Select N+1");
			Assert.Contains("Select N+1", presenter.AlertsToDisable);
		}

		[Theory]
		[InlineData("someone@example.com", null)]
		[InlineData("someone@", "E-mail address is not valid.")]
		[InlineData("", null)]
		public void ErrorReportChecksTheEmail(string email, string error)
		{
			// The indexer takes a property name and returns that property's validation error, or
			// null when it is valid. An empty email passes, so giving an email is optional.
			Assert.Equal(error, new ReportingUserInfoModel { Email = email }["Email"]);
		}
	}
}
