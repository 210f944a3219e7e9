namespace HibernatingRhinos.Profiler.BackEnd.Bridge
{
	/// <summary>
	/// What a filter is asked about: a statement, or a row of a report that stands for statements.
	/// </summary>
	public interface IFilterableStatementSnapshot
	{
		string Text { get; }
	}
}
