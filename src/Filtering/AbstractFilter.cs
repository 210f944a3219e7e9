/*
 * Base for concrete filters: marked Serializable, it leaves every IFilter member to subclasses,
 * which FilterServiceModel stores with their type names.
 */
using System;
using HibernatingRhinos.Profiler.BackEnd.Bridge;
using HibernatingRhinos.Profiler.Client.Model.Filtering;

namespace HibernatingRhinos.Profiler.Client.Filtering
{
	[Serializable]
	public abstract class AbstractFilter : IFilter
	{
		public abstract bool IsValid { get; }
		public abstract string ToolTip { get; }
		public abstract bool IsValidSession(IFilterableSessionSnapshot snapshot);
		public abstract bool IsValidStatement(IFilterableStatementSnapshot snapshot);
	}
}
