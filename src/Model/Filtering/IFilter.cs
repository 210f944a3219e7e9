/*
 * Tested against sessions and statements; false from either test hides that item.
 */
using HibernatingRhinos.Profiler.BackEnd.Bridge;

namespace HibernatingRhinos.Profiler.Client.Model.Filtering
{
	public interface IFilter
	{
		bool IsValid { get; }
		string ToolTip { get; }
		bool IsValidSession(IFilterableSessionSnapshot snapshot);
		bool IsValidStatement(IFilterableStatementSnapshot snapshot);
	}
}
