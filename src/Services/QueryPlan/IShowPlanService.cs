/*
 * Supplies a query plan as its root step, whose Children hold the rest.
 */
namespace HibernatingRhinos.Profiler.Client.Services.QueryPlan
{
	public interface IShowPlanService
	{
		QueryPlanStep GetPlan();
	}
}
