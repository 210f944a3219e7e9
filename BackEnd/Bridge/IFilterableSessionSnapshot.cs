/*
 * The session fields that filters read when deciding what to show.
 */
using System;

namespace HibernatingRhinos.Profiler.BackEnd.Bridge
{
	public interface IFilterableSessionSnapshot
	{
		Guid Id { get; }
		string StarColor { get; }
		string Url { get; }
	}
}
