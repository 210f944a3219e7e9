/*
 * Names SqlConnection, the only connection type the profile offers.
 */
namespace HibernatingRhinos.Profiler.BackEnd.Infrastructure.Connections
{
	public class SqlServerConnectionDefinition : ConnectionDefinition
	{
		public override string ClassName
		{
			get { return "System.Data.SqlClient.SqlConnection"; }
		}
	}
}
