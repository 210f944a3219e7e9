/*
 * States an item can have in a diff: unchanged, added or removed.
 */
namespace HibernatingRhinos.Profiler.Client.Services
{
	public enum DiffStatus
	{
		Unchanged,
		Added,
		Removed,
	}
}
