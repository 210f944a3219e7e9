/*
 * Decides which profiled sessions and statements stay visible based on star color. A session
 * passes when its StarColor equals the ColorName of an active StarFilterItem. Statements and query
 * aggregations are judged by the sessions they belong to, found in the application model's
 * navigator. The constructor starts all six colors active.
 */
namespace HibernatingRhinos.Profiler.Client.Filtering
{
	using System;
	using System.ComponentModel;
	using System.Linq;
	using System.Runtime.Serialization;
	using System.Text;
	using BackEnd;
	using BackEnd.Reports;
	using BackEnd.Bridge;
	using Caliburn.Micro;
	using CaliburnInfrastructure;
	using Filters;
	using Model.Sessions;
	using Model;
	using Model.Statements;

	[Serializable]
	[View(typeof(FilterByStarredSessionsView))]
	[DisplayName("Starred [[sessions]]")]
	public class FilterByStarredSessions : AbstractFilter
	{
		private readonly ApplicationModel applicationModel;

		/// <summary>
		/// The model is kept so that statements can be mapped back to their sessions in
		/// IsValidStatement.
		/// </summary>
		public FilterByStarredSessions(ApplicationModel model)
		{
			applicationModel = model;
			Stars = new[]
				{
					new StarFilterItem("Yellow", true),
					new StarFilterItem("Orange", true),
					new StarFilterItem("Red", true),
					new StarFilterItem("Green", true),
					new StarFilterItem("Blue", true),
					new StarFilterItem("Gray", true),
				};
		}

		/// <summary>
		/// Resolves ApplicationModel from the Caliburn IoC container, so the container must be
		/// configured first.
		/// </summary>
		public FilterByStarredSessions()
			: this(IoC.Get<ApplicationModel>()) 
		{
		}

		[DataMember]
		public StarFilterItem[] Stars { get; set; }
		public override bool IsValid
		{
			get { return true; }
		}

		public override string ToolTip
		{
			get
			{
				var sb = new StringBuilder("Starred [[sessions]]: ");
				var activeStars = Stars.Where(starFilterItem => starFilterItem.IsActive);
				// Prints "all" when every color is active, instead of listing each color.
				if (activeStars.Count() == Stars.Count())
				{
					sb.Append("all");
				}
				else
				{
					foreach (var activeItem in activeStars)
					{
						sb.Append(activeItem.ColorName.ToLowerInvariant()).Append(", ");
					}
					// Drops the comma of the trailing ", " and leaves the space, so "yellow, red,
					// " becomes "yellow, red ".
					sb.Remove(sb.Length - 2, 1);
				}
				return sb.ToString();
			}
		}

		public override bool IsValidSession(IFilterableSessionSnapshot snapshot)
		{
			var model = snapshot as SessionModel;
			if (model != null)
			{
				// A session with no star never passes, even when every color is active. The
				// comparison is exact, so case matters.
				return Stars.Where(starFilterItem => starFilterItem.IsActive)
					.Any(activeItem => model.StarColor != null && model.StarColor == activeItem.ColorName);
			}

			// Snapshots that are not SessionModel instances are never filtered out.
			return true;
		}

		public override bool IsValidStatement(IFilterableStatementSnapshot snapshot)
		{
			var statement = snapshot as StatementModel;
			if (statement != null)
			{
				var result = applicationModel.Navigator.Sessions.Items.FirstOrDefault(
						x => x.Id.Equals(statement.SessionId));

				// A statement whose session is not among the navigator's items is kept.
				return result == null || IsValidSession(result);
			}
			var aggregation = snapshot as QueryAggregation;
			if (aggregation != null)
			{
				// Passes if any related session that can be found passes. No related sessions, or
				// none found, gives false.
				return aggregation
					.RelatedSessions
					.Select(rss => applicationModel.Navigator.Sessions.Items.FirstOrDefault(x => x.Id.Equals(rss.SessionId)))
					.Where(sessionModel => sessionModel != null)
					.Select(IsValidSession)
					.Any(result => result);
			}
			return true;
		}
	}

	/// <summary>
	/// Holds one color toggle. Setting IsActive raises a change notification so bound views update.
	/// </summary>
	[Serializable]
	public class StarFilterItem : PropertyChangedBase
	{
		private bool isActive;

		public StarFilterItem()
		{
		}

		public StarFilterItem(string colorName, bool isActive)
		{
			ColorName = colorName;
			IsActive = isActive;
		}

		[DataMember]
		public string ColorName { get; set; }

		[DataMember]
		public bool IsActive
		{
			get { return isActive; }
			set
			{
				isActive = value;
				NotifyOfPropertyChange(() => IsActive);
			}
		}
	}
}
