/*
 * Presents a StatementSnapshot to the lists, reading every value from the snapshot on each access.
 */
using System;
using System.Collections.Generic;
using HibernatingRhinos.Profiler.BackEnd;
using HibernatingRhinos.Profiler.BackEnd.Bridge;

namespace HibernatingRhinos.Profiler.Client.Model.Statements
{
	public class StatementModel : IStatementModel, IFilterableStatementSnapshot
	{
		private const int ShortTextLength = 200;

		public StatementModel(StatementSnapshot snapshot)
		{
			Snapshot = snapshot;
		}

		public StatementSnapshot Snapshot { get; private set; }

		public Guid SessionId
		{
			get { return Snapshot.SessionId; }
		}

		public string Text
		{
			get { return Snapshot.Text; }
		}

		public string ShortText
		{
			// A 250-character text shows its first 200 characters plus "...", 203 in all; texts of
			// 200 or fewer pass unchanged.
			get { return Text.Length <= ShortTextLength ? Text : Text.Substring(0, ShortTextLength) + "..."; }
		}

		public IList<StatementAlert> Alerts
		{
			get { return Snapshot.Alerts; }
		}
	}
}
