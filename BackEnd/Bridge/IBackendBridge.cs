/*
 * Gives the client the Notifications object through which it talks to the back end.
 */
namespace HibernatingRhinos.Profiler.BackEnd.Bridge
{
	public interface IBackendBridge
	{
		Notifications Notifications { get; }
	}
}
