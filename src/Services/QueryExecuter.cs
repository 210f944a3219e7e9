using System;
using System.Data;
using HibernatingRhinos.Profiler.BackEnd;
using HibernatingRhinos.Profiler.Client.Model.Connections;

namespace HibernatingRhinos.Profiler.Client.Services
{
	/// <summary>
	/// Runs a captured statement, as it was captured, on the user's database. Errors are raised,
	/// not thrown: Execute runs off the UI thread.
	/// </summary>
	public class QueryExecuter
	{
		public QueryExecuter(StatementSnapshot statement)
		{
			Statement = statement;
		}

		public StatementSnapshot Statement { get; private set; }

		/// <summary>
		/// One table per result set.
		/// </summary>
		public DataSet Data { get; private set; }

		public event Action<string, Exception> Error;

		public void Execute(ConnectionInfo connectionInfo)
		{
			Data = new DataSet();
			var builder = ConnectionBuilder.BuildConnectionFromInfo(connectionInfo);
			if (builder.WasSuccessful == false)
			{
				OnError("Could not create the connection", builder.Error);
				return;
			}
			try
			{
				using (var connection = builder.Connection)
				{
					connection.ConnectionString = connectionInfo.ConnectionString;
					connection.Open();
					using (var command = connection.CreateCommand())
					{
						command.CommandText = Statement.Text;
						using (var reader = command.ExecuteReader())
						{
							do
							{
								// A statement that returns no rows, such as an insert, gives no table.
								if (reader.FieldCount > 0)
									Data.Tables.Add(ReadTable(reader));
							} while (reader.NextResult());
						}
					}
				}
			}
			catch (Exception e)
			{
				OnError("Could not execute the query", e);
			}
		}

		private DataTable ReadTable(IDataReader reader)
		{
			var table = new DataTable("Result " + (Data.Tables.Count + 1));
			for (int i = 0; i < reader.FieldCount; i++)
			{
				// A repeated column name gets a generated one.
				var name = reader.GetName(i);
				table.Columns.Add(table.Columns.Contains(name) ? null : name, reader.GetFieldType(i) ?? typeof(object));
			}
			while (reader.Read())
			{
				var values = new object[reader.FieldCount];
				reader.GetValues(values);
				table.Rows.Add(values);
			}
			return table;
		}

		private void OnError(string error, Exception exception)
		{
			var handler = Error;
			if (handler != null)
				handler(error, exception);
		}
	}
}
