namespace HibernatingRhinos.Profiler.Client.Model.Connections
{
	/// <summary>
	/// The user's database: the full name of a connection class, loaded from FullPathToAssembly
	/// when that is set.
	/// </summary>
	public class ConnectionInfo
	{
		public string ConnectionTypeName { get; set; }
		public string ConnectionString { get; set; }
		public string FullPathToAssembly { get; set; }
	}
}
