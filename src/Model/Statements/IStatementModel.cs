/*
 * What a statement list needs: the full and shortened text and the alerts.
 */
using System.Collections.Generic;
using HibernatingRhinos.Profiler.BackEnd;

namespace HibernatingRhinos.Profiler.Client.Model.Statements
{
	public interface IStatementModel
	{
		string Text { get; }
		string ShortText { get; }
		IList<StatementAlert> Alerts { get; }
	}
}
