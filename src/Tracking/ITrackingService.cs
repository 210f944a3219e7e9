/*
 * Records a usage event by category and action, with an optional label.
 */
namespace HibernatingRhinos.Profiler.Client.Tracking
{
	public interface ITrackingService
	{
		void Track(string category, string action, string label = null);
	}
}
