/*
 * Wraps one query plan step for display and builds the model tree for all child steps recursively
 * at construction, so later changes to the step's Children are not seen. IsCostly is set from
 * outside and raises change notification.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.PresentationFramework;
using HibernatingRhinos.Profiler.Client.Services.QueryPlan;

namespace HibernatingRhinos.Profiler.Client.Model.QueryPlan
{
	public class QueryPlanStepModel : PropertyChangedBase
	{
		private readonly QueryPlanStep step;
		private bool isCostly;

		public QueryPlanStepModel(QueryPlanStep step)
		{
			this.step = step;
			Children = step.Children.Select(child => new QueryPlanStepModel(child)).ToList();
		}

		public IList<QueryPlanStepModel> Children { get; private set; }

		public string Operation
		{
			get { return step.Operation; }
		}

		/// <summary>
		/// In the current culture, which QueryPlanModel parses it back with.
		/// </summary>
		public string Cost
		{
			get { return step.Cost.ToString(); }
		}

		public bool IsCostly
		{
			get { return isCostly; }
			set
			{
				isCostly = value;
				NotifyOfPropertyChange("IsCostly");
			}
		}
	}
}
