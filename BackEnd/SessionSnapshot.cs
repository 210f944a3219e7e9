/*
 * A session as the back end records it: id, name and url are fixed at creation, it starts open,
 * and its statement list starts empty for callers to fill.
 */
using System;
using System.Collections.Generic;

namespace HibernatingRhinos.Profiler.BackEnd
{
	public class SessionSnapshot
	{
		public SessionSnapshot(Guid id, string name, string url)
		{
			Id = id;
			Name = name;
			Url = url;
			IsOpen = true;
			Statements = new List<StatementSnapshot>();
		}

		public Guid Id { get; private set; }
		public string Name { get; private set; }
		public string Url { get; private set; }
		public bool IsOpen { get; set; }
		public List<StatementSnapshot> Statements { get; private set; }
	}
}
