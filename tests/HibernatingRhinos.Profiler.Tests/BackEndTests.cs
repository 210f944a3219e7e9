/*
 * Exercises the path from the back end into the client models. Events arrive over TCP or through
 * Notifications. SessionsPoller ticks bring sessions and statements into an ApplicationModel, and
 * OpenSessionStatisticsManager ticks copy each open session's counts onto the SessionModel with
 * the same Id. The tests call TimerTicked directly instead of waiting for timers, so each test
 * decides the order of ticks. The helpers build an ApplicationModel whose user settings live in a
 * fresh temp file, and bare statement snapshots.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using HibernatingRhinos.Profiler.BackEnd;
using HibernatingRhinos.Profiler.BackEnd.Profiles;
using HibernatingRhinos.Profiler.Client.Model;
using HibernatingRhinos.Profiler.Client.Model.Sessions;
using HibernatingRhinos.Profiler.Client.Tracking;
using Xunit;

namespace HibernatingRhinos.Profiler.Tests
{
	public class BackEndTests
	{
		public static ApplicationModel NewApplicationModel(BackendBridge bridge)
		{
			// Each call uses its own file name under the temp folder, so models made by different
			// tests never share saved settings.
			return new ApplicationModel(bridge, new TrackingService(new UserSettings(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"))));
		}

		public static StatementSnapshot Statement(Guid sessionId, string text, params string[] stackTrace)
		{
			// Only SessionId, Text and StackTrace are set; the other snapshot fields keep their
			// defaults.
			return new StatementSnapshot { SessionId = sessionId, Text = text, StackTrace = stackTrace };
		}

		[Fact]
		public void EventsSentToTheListeningPortReachTheClientModels()
		{
			// Binding to port 0 lets the operating system pick a free port. The listener is then
			// stopped so the bridge can bind that same port.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();

			var sessionId = Guid.NewGuid();
			using (var bridge = new BackendBridge(new ProfilerConfiguration()))
			{
				bridge.Start(port);
				using (var client = new TcpClient())
				{
					client.Connect(IPAddress.Loopback, port);
					using (var writer = new StreamWriter(client.GetStream()))
					{
						// Events are JSON objects, one per line. Disposing the writer and then the
						// client flushes the lines and closes the connection before any polling
						// starts.
						writer.WriteLine("{\"Type\":\"SessionOpened\",\"SessionId\":\"" + sessionId + "\",\"Url\":\"http://localhost/orders\"}");
						// The first stack frame is a System.Data one. The assertion on
						// Snapshot.Method below expects the second frame, the repository method,
						// to be recorded.
						writer.WriteLine("{\"Type\":\"Statement\",\"SessionId\":\"" + sessionId + "\",\"Text\":\"select * from Orders\",\"RowCount\":3,\"Duration\":5," +
							"\"StackTrace\":[\"System.Data.Common.DbCommand.ExecuteReader\",\"Shop.Orders.OrderRepository.GetAll\",\"Shop.Web.OrdersController.Index\"]}");
					}
				}

				var model = NewApplicationModel(bridge);
				var poller = new SessionsPoller(bridge, model);
				var watch = Stopwatch.StartNew();
				// The bridge takes in socket events on its own schedule. So the loop ticks the
				// poller every 50 ms until a statement reaches the recent list, or until 10
				// seconds pass and the assertions report what did arrive.
				while (model.RecentStatements.Statements.Count == 0 && watch.Elapsed < TimeSpan.FromSeconds(10))
				{
					Thread.Sleep(50);
					poller.TimerTicked(null, EventArgs.Empty);
				}

				var session = Assert.Single(model.Navigator.Sessions.Items);
				Assert.Equal(sessionId, session.Id);
				// The session was opened with no name, so it gets a numbered default that keeps
				// its untranslated token.
				Assert.Equal("[[session]] #1", session.Name);
				Assert.Equal("http://localhost/orders", session.Url);
				var statement = Assert.Single(session.Statements);
				// The session and the recent-statements list hold the same StatementModel
				// instance, not two copies.
				Assert.Same(statement, Assert.Single(model.RecentStatements.Statements));
				Assert.Equal("Shop.Orders.OrderRepository.GetAll", ((Client.Model.Statements.StatementModel)statement).Snapshot.Method);
				var statistics = Assert.Single(bridge.Notifications.GetOpenSessionStatistics());
				Assert.Equal(sessionId, statistics.SessionId);
				Assert.Equal(1, statistics.NumberOfStatements);
			}
		}

		[Fact]
		public void StatisticsUpdateOnlyTheSessionWithTheSameId()
		{
			var bridge = new BackendBridge(new ProfilerConfiguration());
			var open = new SessionSnapshot(Guid.NewGuid(), "open", null);
			var other = new SessionSnapshot(Guid.NewGuid(), "other", null);
			bridge.Notifications.OpenSession(open.Id, open.Name, null);
			bridge.Notifications.AddStatement(Statement(open.Id, "select 1"));
			bridge.Notifications.AddStatement(Statement(open.Id, "select 2"));
			var sessions = new[] { new SessionModel(open), new SessionModel(other) };

			// The delegate returns both models, but only the one whose Id matches an open session
			// on the bridge picks up its count of 2. The other model stays at 0.
			new OpenSessionStatisticsManager(bridge, () => sessions).TimerTicked(null, EventArgs.Empty);

			Assert.Equal(2, sessions[0].Statistics.NumberOfStatements);
			Assert.Equal(0, sessions[1].Statistics.NumberOfStatements);
		}

		[Fact]
		public void ASessionClosedBeforeAnyTickShowsItsCountsAndStatementsOfUnknownSessionsAreDropped()
		{
			var bridge = new BackendBridge(new ProfilerConfiguration());
			var id = Guid.NewGuid();
			bridge.Notifications.OpenSession(id, "named", null);
			bridge.Notifications.AddStatement(Statement(id, "select * from Orders"));
			// This is the only statement with a large row count, and the test expects it to
			// produce the session's single alert under the default configuration.
			bridge.Notifications.AddStatement(new StatementSnapshot { SessionId = id, Text = "select * from Lines", RowCount = 5000 });
			// This statement's session was never opened. It is dropped, which is why the session
			// below shows 2 statements, not 3.
			bridge.Notifications.AddStatement(Statement(Guid.NewGuid(), "select 1"));
			// The session is closed before any tick runs, yet its name, statements and counts are
			// still expected to reach the model.
			bridge.Notifications.CloseSession(id);
			var model = NewApplicationModel(bridge);
			var sessionsPoller = new SessionsPoller(bridge, model);
			var statisticsManager = new OpenSessionStatisticsManager(bridge, () => model.Navigator.Sessions.Items.ToArray());

			// The statistics tick can come before the sessions tick has brought the session in.
			statisticsManager.TimerTicked(null, EventArgs.Empty);
			sessionsPoller.TimerTicked(null, EventArgs.Empty);
			// Only this second statistics tick can find the SessionModel, since the poller added
			// it just before.
			statisticsManager.TimerTicked(null, EventArgs.Empty);

			var session = Assert.Single(model.Navigator.Sessions.Items);
			Assert.Equal("named", session.Name);
			Assert.Equal(2, session.Statements.Count);
			Assert.Equal(2, session.Statistics.NumberOfStatements);
			Assert.Equal(1, session.Statistics.NumberOfAlerts);
		}

		[Fact]
		public void TranslateReplacesTheTokens()
		{
			// In the current profile, Translate turns the [[sessions]] and [[session]] tokens into
			// plain words.
			Assert.Equal("Starred sessions: session #2", Profile.Current.Translate("Starred [[sessions]]: [[session]] #2"));
		}

		[Fact]
		public void QueriesByMethodGroupsByMethodAndTextAndForgetsClearedSessions()
		{
			var notifications = new BackendBridge(new ProfilerConfiguration()).Notifications;
			Guid first = Guid.NewGuid(), second = Guid.NewGuid();
			notifications.OpenSession(first, null, null);
			notifications.OpenSession(second, null, null);
			// The method grouped on is the stack frame given here. Shop.Orders.Load gets three
			// statements across both sessions, and Shop.Customers.Load gets one statement, from
			// the second session only.
			notifications.AddStatement(Statement(first, "select a", "Shop.Orders.Load"));
			notifications.AddStatement(Statement(first, "select a", "Shop.Orders.Load"));
			notifications.AddStatement(Statement(second, "select a", "Shop.Orders.Load"));
			notifications.AddStatement(Statement(second, "select b", "Shop.Customers.Load"));

			var rows = notifications.GetQueriesByMethod().OrderBy(x => x.Method).ToList();
			Assert.Equal(new[] { "Shop.Customers.Load", "Shop.Orders.Load" }, rows.Select(x => x.Method));
			Assert.Equal(new[] { 1, 3 }, rows.Select(x => x.Count));
			Assert.Equal(new[] { second }, rows[0].RelatedSessions.Select(x => x.SessionId));
			Assert.Equal(new[] { first, second }, rows[1].RelatedSessions.Select(x => x.SessionId));

			// Clearing the second session removes its statements from the grouping. The Orders
			// count falls from 3 to 2, and the Customers row disappears because only that session
			// had it.
			notifications.ClearSessions(new[] { second });
			var row = Assert.Single(notifications.GetQueriesByMethod());
			Assert.Equal(2, row.Count);
			Assert.Equal(new[] { first }, row.RelatedSessions.Select(x => x.SessionId));
		}
	}
}
