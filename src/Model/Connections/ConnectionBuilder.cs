using System;
using System.Data;
using System.Linq;
using System.Reflection;

namespace HibernatingRhinos.Profiler.Client.Model.Connections
{
	public static class ConnectionBuilder
	{
		/// <summary>
		/// Creates the connection class, not yet opened. Without an assembly path the class is looked
		/// for in the assemblies already loaded.
		/// </summary>
		public static ConnectionBuildResult BuildConnectionFromInfo(ConnectionInfo info)
		{
			try
			{
				var type = string.IsNullOrEmpty(info.FullPathToAssembly)
					? AppDomain.CurrentDomain.GetAssemblies().Select(assembly => assembly.GetType(info.ConnectionTypeName)).FirstOrDefault(x => x != null)
					: Assembly.LoadFrom(info.FullPathToAssembly).GetType(info.ConnectionTypeName);
				if (type == null)
					throw new TypeLoadException("Could not find the connection class " + info.ConnectionTypeName);
				return new ConnectionBuildResult { Connection = (IDbConnection)Activator.CreateInstance(type) };
			}
			catch (Exception e)
			{
				return new ConnectionBuildResult { Error = e };
			}
		}
	}

	public class ConnectionBuildResult
	{
		public IDbConnection Connection { get; set; }
		public Exception Error { get; set; }

		public bool WasSuccessful
		{
			get { return Connection != null; }
		}
	}
}
