/*
 * Holds alert thresholds and exclusions, starting from fixed defaults; the processors alert only
 * on counts strictly above each Max value.
 */
using System.Collections.Generic;
using System.IO;

namespace HibernatingRhinos.Profiler.BackEnd
{
	/// <summary>
	/// The thresholds of the statement processors and what they leave alone.
	/// </summary>
	public class ProfilerConfiguration
	{
		public ProfilerConfiguration()
		{
			MaxRepeatedStatementsForSelectNPlusOne = 10;
			// Rows above 100 give a suggestion and above 1000 a warning; 500 rows is a suggestion,
			// and exactly 100 gives nothing.
			MaxRowCountForExcessiveRowCountSuggestion = 100;
			MaxRowCountForExcessiveRowCountWarning = 1000;
			MaxRepeatedStatementsForUsingStatementBatching = 10;
			MaxNumberOfStatementsPerSession = 30;
			MaxNumberOfJoinsPerStatement = 7;
			// Path.GetTempPath, the current user's temporary folder.
			TempFolderPath = Path.GetTempPath();
			InfrastructureNamespaces = new List<string> { "System", "Microsoft" };
			DisabledAlerts = new List<string>();
			IgnoredAlertsOnStatements = new List<IgnoredAlertInfo>();
		}

		public int MaxRepeatedStatementsForSelectNPlusOne { get; set; }
		public int MaxRowCountForExcessiveRowCountSuggestion { get; set; }
		public int MaxRowCountForExcessiveRowCountWarning { get; set; }
		public int MaxRepeatedStatementsForUsingStatementBatching { get; set; }
		public int MaxNumberOfStatementsPerSession { get; set; }
		public int MaxNumberOfJoinsPerStatement { get; set; }
		public string TempFolderPath { get; set; }
		public List<string> InfrastructureNamespaces { get; set; }
		/// <summary>
		/// Holds titles as AbstractStatementProcessor.AllAlerts lists them; a title listed here
		/// stops that rule for every statement.
		/// </summary>
		public List<string> DisabledAlerts { get; set; }
		public List<IgnoredAlertInfo> IgnoredAlertsOnStatements { get; set; }
	}
}
