namespace HibernatingRhinos.Profiler.BackEnd.Infrastructure.Connections
{
	/// <summary>
	/// A kind of database connection the user can pick, by the full name of its connection class.
	/// </summary>
	public abstract class ConnectionDefinition
	{
		public abstract string ClassName { get; }
	}
}
