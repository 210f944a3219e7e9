/*
 * Checks the session commands: clearing, separating, renaming and starring. The constructor opens
 * three sessions on the bridge, each with one statement, and adds matching SessionModels to the
 * navigator. It stars the first session and selects the third. The tests assert on both the
 * navigator and the bridge's open-session statistics, so a clear must reach both.
 */
using System;
using System.Linq;
using HibernatingRhinos.Profiler.BackEnd;
using HibernatingRhinos.Profiler.Client.Commands;
using HibernatingRhinos.Profiler.Client.Model;
using HibernatingRhinos.Profiler.Client.Model.Sessions;
using Xunit;

namespace HibernatingRhinos.Profiler.Tests
{
	public class SessionActionTests
	{
		private readonly BackendBridge bridge = new BackendBridge(new ProfilerConfiguration());
		private readonly ApplicationModel model;
		private readonly SessionModel starred, plain, selected;

		public SessionActionTests()
		{
			model = BackEndTests.NewApplicationModel(bridge);
			starred = Add("starred");
			// This starred session shows that ClearWithStarred removes starred sessions too, and
			// it also serves the starring test.
			starred.ToggleStarring();
			plain = Add("plain");
			selected = Add("selected");
			model.SessionPresenter.SelectedSession = selected;
		}

		private SessionModel Add(string name)
		{
			var id = Guid.NewGuid();
			bridge.Notifications.OpenSession(id, name, null);
			bridge.Notifications.AddStatement(BackEndTests.Statement(id, "select 1"));
			var session = new SessionModel(new SessionSnapshot(id, name, null));
			model.Navigator.Sessions.Items.Add(session);
			return session;
		}

		[Fact]
		public void ClearAllButSelectedKeepsOnlyTheSelectedSession()
		{
			new ClearAllButSelected(model).Execute(null);

			Assert.Equal(new[] { selected }, model.Navigator.Sessions.Items);
			// The bridge's statistics must also lose the cleared sessions, not just the navigator.
			Assert.Equal(new[] { selected.Id }, bridge.Notifications.GetOpenSessionStatistics().Select(x => x.SessionId));
		}

		[Fact]
		public void ClearWithStarredRemovesEverySession()
		{
			new ClearWithStarred(model).Execute(null);

			Assert.Empty(model.Navigator.Sessions.Items);
			Assert.Empty(bridge.Notifications.GetOpenSessionStatistics());
		}

		[Fact]
		public void SeparateAndRenameRefuseWhileRecentStatementsIsSelected()
		{
			Assert.True(new SeparateSession(model).CanExecute());
			Assert.True(new RenameSession(model).CanExecute());

			// The recent-statements list can be selected as if it were a session, and both
			// commands refuse to run while it is.
			model.SessionPresenter.SelectedSession = model.RecentStatements;

			Assert.True(model.RecentStatements.IsSelected);
			Assert.False(new SeparateSession(model).CanExecute());
			Assert.False(new RenameSession(model).CanExecute());
		}

		[Fact]
		public void RenameKeepsTheNameWhenTheNewOneIsEmpty()
		{
			var session = new SessionModel(new SessionSnapshot(Guid.NewGuid(), "[[session]] #1", null));
			var presenter = new RenameSessionPresenter(new TestDialogWindow(true), session);
			// The presenter shows the name translated, while the model keeps the token form. An
			// empty new name leaves the model's name untouched.
			Assert.Equal("session #1", presenter.SessionName);

			presenter.SessionName = "";
			presenter.RenameSession();
			Assert.Equal("[[session]] #1", session.Name);

			presenter.SessionName = "checkout";
			presenter.RenameSession();
			Assert.Equal("checkout", session.Name);
		}

		[Fact]
		public void StarringTogglesBetweenYellowAndNone()
		{
			// An unstarred session becomes Yellow. A starred session, whatever its color (Red
			// here), loses its star.
			new SessionStarring().Execute(plain);
			Assert.Equal("Yellow", plain.StarColor);

			starred.StarColor = "Red";
			new SessionStarring().Execute(starred);
			Assert.Null(starred.StarColor);
		}
	}
}
