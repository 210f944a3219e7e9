using System;
using System.Collections.Generic;
using HibernatingRhinos.Profiler.BackEnd.Bridge;

namespace HibernatingRhinos.Profiler.BackEnd.Reports
{
	/// <summary>
	/// The statements with one text that one method sent, and the sessions they came in.
	/// </summary>
	public class QueryAggregation : IFilterableStatementSnapshot
	{
		public string Method { get; set; }
		public string Text { get; set; }
		public int Count { get; set; }
		public List<RelatedSessionSnapshot> RelatedSessions { get; set; }
	}

	public class RelatedSessionSnapshot
	{
		public Guid SessionId { get; set; }
		public string Name { get; set; }
	}
}
