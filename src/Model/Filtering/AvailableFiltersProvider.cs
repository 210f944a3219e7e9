/*
 * Lists every concrete type in IFilter's assembly that implements IFilter; interfaces count as
 * abstract, so IFilter itself is left out. The LINQ query is lazy, so the reflection scan runs
 * again each time Items is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace HibernatingRhinos.Profiler.Client.Model.Filtering
{
	public class AvailableFiltersProvider
	{
		private readonly IEnumerable<Type> types;

		public AvailableFiltersProvider()
		{
			Type type = typeof(IFilter);
			types = type.Assembly.GetTypes().Where(t => type.IsAssignableFrom(t) && !t.IsAbstract);
		}

		public IEnumerable<Type> Items
		{
			get
			{
				return types;
			}
		}
	}
}
