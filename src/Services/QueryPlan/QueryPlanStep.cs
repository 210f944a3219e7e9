using System.Collections.Generic;
using System.Linq;

namespace HibernatingRhinos.Profiler.Client.Services.QueryPlan
{
	/// <summary>
	/// One operation of a plan; Cost is its own, without the cost of its children.
	/// </summary>
	public class QueryPlanStep
	{
		public QueryPlanStep(string operation, double cost, IEnumerable<QueryPlanStep> children)
		{
			Operation = operation;
			Cost = cost;
			Children = children.ToList();
		}

		public string Operation { get; private set; }
		public double Cost { get; private set; }
		public IList<QueryPlanStep> Children { get; private set; }
	}
}
