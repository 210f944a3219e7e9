/*
 * Runs statements through QueryExecuter against a throwaway SQLite file, checks how an unloadable
 * assembly is reported, and parses a saved SQL Server show plan into a tree of steps. The
 * connection info names the provider type and the path to its assembly, with a new database file
 * for each test instance. Execute fails the test on any Error, unless the test passes its own
 * handler.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using HibernatingRhinos.Profiler.BackEnd;
using HibernatingRhinos.Profiler.Client.Extensions;
using HibernatingRhinos.Profiler.Client.Model.Connections;
using HibernatingRhinos.Profiler.Client.Model.QueryPlan;
using HibernatingRhinos.Profiler.Client.Services;
using HibernatingRhinos.Profiler.Client.Services.QueryPlan;
using Xunit;

namespace HibernatingRhinos.Profiler.Tests
{
	public class QueryTests
	{
		// Mono's own ADO.NET provider for SQLite, loaded from its path as a user's provider would be.
		private readonly ConnectionInfo sqlite = new ConnectionInfo
			{
				ConnectionTypeName = "Mono.Data.Sqlite.SqliteConnection",
				ConnectionString = "Data Source=" + Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db"),
				FullPathToAssembly = Path.Combine(Path.GetDirectoryName(typeof(object).Assembly.Location), "Mono.Data.Sqlite.dll"),
			};

		private QueryExecuter Execute(string text, Action<string, Exception> onError = null)
		{
			var executer = new QueryExecuter(new StatementSnapshot { Text = text });
			// The handler is attached before Execute, so any error raised while executing reaches
			// the test.
			executer.Error += onError ?? ((error, exception) => Assert.Fail(error + ": " + exception));
			executer.Execute(sqlite);
			return executer;
		}

		[Fact]
		public void EveryResultSetOfTheStatementBecomesATable()
		{
			// xUnit makes a new instance for each test, so the table created here lives only in
			// this test's database file.
			Execute("create table Orders (Id integer, Total integer); insert into Orders values (1, 10); insert into Orders values (2, 20);");

			var tables = Execute("select Id, Total from Orders order by Id; select count(*) as Number from Orders").Data.Tables.Cast<DataTable>().ToList();

			Assert.Equal(2, tables.Count);
			// SQLite integers come back as long values, so the expected row is 2L and 20L.
			Assert.Equal(new object[] { 2L, 20L }, tables[0].Rows[1].ItemArray);
			Assert.Equal("Number", tables[1].Columns[0].ColumnName);
			Assert.Equal(2L, tables[1].Rows[0][0]);
		}

		[Fact]
		public void AFailingStatementRaisesError()
		{
			string raised = null;
			Execute("select * from NoSuchTable", (error, exception) => raised = error + ": " + exception.Message);

			Assert.Contains("NoSuchTable", raised);
		}

		[Fact]
		public void AnAssemblyThatCannotBeLoadedIsReported()
		{
			Exception reported = null;
			// For a path that doesn't exist, the check returns false and passes the exception to
			// the callback instead of throwing.
			Assert.False(LoadAssemblyUtil.VerifyThatAssemblyCanBeLoaded(Path.Combine(Path.GetTempPath(), "missing.dll"), e => reported = e));
			Assert.IsAssignableFrom<IOException>(reported);
		}

		[Fact]
		public void LoadPlanFromGivesTheStepTreeWithOwnCosts()
		{
			// The plan file is read from the Data folder next to the test binaries, using a
			// service built with an empty string and null.
			var root = new SqlServerShowPlanService(string.Empty, null).LoadPlanFrom(XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "TwoOperators.sqlplan")));

			var statement = Assert.Single(root.Children);
			Assert.Equal("SELECT", statement.Operation);
			var join = Assert.Single(statement.Children);
			Assert.Equal("Hash Match", join.Operation);
			// Each step keeps its own cost, compared here to six decimal places. The children's
			// costs are checked separately below.
			Assert.Equal(0.0625, join.Cost, 6);
			Assert.Equal(new[] { "Clustered Index Scan", "Table Scan" }, join.Children.Select(x => x.Operation));
			Assert.Equal(new[] { 0.375, 0.0625 }, join.Children.Select(x => x.Cost));

			var model = new QueryPlanStepModel(statement);
			Assert.Equal(new[] { "Clustered Index Scan", "Table Scan" }, model.Children.Single().Children.Select(x => x.Operation));
			// The step model shows the cost as text, formatted by the double's ToString in the
			// current culture.
			Assert.Equal(0.375.ToString(), model.Children.Single().Children[0].Cost);
		}
	}
}
