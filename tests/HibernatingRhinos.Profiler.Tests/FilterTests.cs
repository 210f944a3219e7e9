/*
 * Tests the starred-sessions filter against sessions, single statements and query aggregations,
 * and checks that applied filters are saved and then loaded again. Each test instance gets a model
 * holding one session starred Red and one plain session. The filter is built from that model after
 * both sessions have been added.
 */
using System;
using System.IO;
using System.Linq;
using HibernatingRhinos.Profiler.BackEnd;
using HibernatingRhinos.Profiler.BackEnd.Reports;
using HibernatingRhinos.Profiler.Client.Filtering;
using HibernatingRhinos.Profiler.Client.Model;
using HibernatingRhinos.Profiler.Client.Model.Filtering;
using HibernatingRhinos.Profiler.Client.Model.Sessions;
using HibernatingRhinos.Profiler.Client.Model.Statements;
using HibernatingRhinos.Profiler.Client.Tracking;
using Xunit;

namespace HibernatingRhinos.Profiler.Tests
{
	public class FilterTests
	{
		private readonly ApplicationModel model = BackEndTests.NewApplicationModel(new BackendBridge(new ProfilerConfiguration()));
		private readonly SessionModel starred = new SessionModel(new SessionSnapshot(Guid.NewGuid(), "starred", null)) { StarColor = "Red" };
		private readonly SessionModel plain = new SessionModel(new SessionSnapshot(Guid.NewGuid(), "plain", null));
		private readonly FilterByStarredSessions filter;

		public FilterTests()
		{
			model.Navigator.Sessions.Items.Add(starred);
			model.Navigator.Sessions.Items.Add(plain);
			filter = new FilterByStarredSessions(model);
		}

		private StatementModel StatementOf(Guid sessionId)
		{
			return new StatementModel(BackEndTests.Statement(sessionId, "select 1"));
		}

		[Fact]
		public void SessionsPassWhenTheirStarIsActive()
		{
			Assert.True(filter.IsValidSession(starred));
			Assert.False(filter.IsValidSession(plain));

			// Turning off the Red star rejects the Red session even though the session is still
			// starred.
			filter.Stars.Single(x => x.ColorName == "Red").IsActive = false;
			Assert.False(filter.IsValidSession(starred));
		}

		[Fact]
		public void StatementsPassByTheirSessionUnlessItIsNotListed()
		{
			Assert.True(filter.IsValidStatement(StatementOf(starred.Id)));
			Assert.False(filter.IsValidStatement(StatementOf(plain.Id)));
			// A statement whose session isn't in the navigator passes the filter.
			Assert.True(filter.IsValidStatement(StatementOf(Guid.NewGuid())));
		}

		[Fact]
		public void AggregationsPassWhenAnyRelatedSessionPasses()
		{
			// Builds an aggregation from the given session ids only. It passes if any related
			// session passes, but ids of unknown sessions alone don't make it pass, unlike a lone
			// statement.
			Func<Guid[], QueryAggregation> aggregation = ids => new QueryAggregation
				{
					RelatedSessions = ids.Select(id => new RelatedSessionSnapshot { SessionId = id }).ToList(),
				};

			Assert.True(filter.IsValidStatement(aggregation(new[] { plain.Id, starred.Id })));
			Assert.False(filter.IsValidStatement(aggregation(new[] { plain.Id })));
			Assert.False(filter.IsValidStatement(aggregation(new[] { Guid.NewGuid() })));
		}

		[Fact]
		public void ToolTipNamesTheActiveStars()
		{
			// With every star active the tooltip says "all". With only Red and Blue left active,
			// it lists their names in lower case, separated by commas, with a trailing space.
			Assert.Equal("Starred [[sessions]]: all", filter.ToolTip);

			foreach (var star in filter.Stars.Where(x => x.ColorName != "Red" && x.ColorName != "Blue"))
				star.IsActive = false;
			Assert.Equal("Starred [[sessions]]: red, blue ", filter.ToolTip);
		}

		/// <summary>
		/// Json.NET reads every attribute of a type it serializes, and Mono cannot decode the
		/// typeof(a WPF view) in FilterByStarredSessions' [View]; so this filter stands for it here.
		/// </summary>
		public class StarColorFilter : AbstractFilter
		{
			public string[] Colors { get; set; }

			public override bool IsValid
			{
				get { return true; }
			}

			public override string ToolTip
			{
				get { return string.Join(", ", Colors); }
			}

			/// <summary>
			/// A session passes only if its StarColor is in Colors, so a plain session with no
			/// color fails.
			/// </summary>
			public override bool IsValidSession(BackEnd.Bridge.IFilterableSessionSnapshot snapshot)
			{
				return Colors.Contains(snapshot.StarColor);
			}

			public override bool IsValidStatement(BackEnd.Bridge.IFilterableStatementSnapshot snapshot)
			{
				return true;
			}
		}

		[Fact]
		public void AppliedFiltersAreLoadedAgainWithTheirTypesAndValues()
		{
			var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
			// The filter service model and the user settings both point at the same temp file, and
			// the dialog stub answers true.
			var presenter = new EditFiltersPresenter(new TestDialogWindow(true), new TrackingService(new UserSettings(path)), new FilterServiceModel(path), null);
			presenter.ShowDialog();
			presenter.Filters.Add(new StarColorFilter { Colors = new[] { "Red", "Blue" } });
			presenter.Apply();

			// A new FilterServiceModel reads the same file. It must restore both the
			// StarColorFilter type and its Colors, so the loaded filter rejects the plain session
			// and accepts the Red one.
			var loaded = new FilterServiceModel(path);

			var loadedFilter = Assert.IsType<StarColorFilter>(Assert.Single(loaded.Filters));
			Assert.Equal(new[] { "Red", "Blue" }, loadedFilter.Colors);
			Assert.False(loaded.IsValidSession(plain));
			Assert.True(loaded.IsValidSession(starred));
		}
	}
}
