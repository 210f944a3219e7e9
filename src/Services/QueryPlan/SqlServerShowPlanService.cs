using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace HibernatingRhinos.Profiler.Client.Services.QueryPlan
{
	/// <summary>
	/// Reads SQL Server's XML show plan: the root step stands for the batch, a step per statement
	/// under it, and the operators (RelOp) under those.
	/// </summary>
	public class SqlServerShowPlanService : IShowPlanService
	{
		private static readonly XNamespace showPlan = "http://schemas.microsoft.com/sqlserver/2004/07/showplan";
		private const string SubtreeCost = "EstimatedTotalSubtreeCost";
		private readonly string statementText;
		private readonly IDbConnection connection;

		public SqlServerShowPlanService(string statementText, IDbConnection connection)
		{
			this.statementText = statementText;
			this.connection = connection;
		}

		/// <summary>
		/// The statement is compiled, not run, while SHOWPLAN_XML is on.
		/// </summary>
		public QueryPlanStep GetPlan()
		{
			string plan;
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "SET SHOWPLAN_XML ON";
				command.ExecuteNonQuery();
				try
				{
					command.CommandText = statementText;
					plan = (string)command.ExecuteScalar();
				}
				finally
				{
					command.CommandText = "SET SHOWPLAN_XML OFF";
					command.ExecuteNonQuery();
				}
			}
			return LoadPlanFrom(XDocument.Parse(plan));
		}

		public QueryPlanStep LoadPlanFrom(XDocument document)
		{
			var statements = document.Descendants(showPlan + "StmtSimple")
				.Select(statement => CreateStep(statement, (string)statement.Attribute("StatementType"), "StatementSubTreeCost"));
			return new QueryPlanStep("Batch", 0, statements);
		}

		private static QueryPlanStep CreateStep(XElement element, string operation, string costAttribute)
		{
			var children = ChildOperators(element).ToList();
			var cost = Cost(element, costAttribute) - children.Sum(child => Cost(child, SubtreeCost));
			return new QueryPlanStep(operation, Math.Max(cost, 0),
				children.Select(child => CreateStep(child, (string)child.Attribute("PhysicalOp"), SubtreeCost)));
		}

		/// <summary>
		/// The operators nested in the element with no other operator between them.
		/// </summary>
		private static IEnumerable<XElement> ChildOperators(XElement element)
		{
			return element.Elements().SelectMany(child => child.Name == showPlan + "RelOp" ? new[] { child } : ChildOperators(child));
		}

		private static double Cost(XElement element, string attribute)
		{
			return (double?)element.Attribute(attribute) ?? 0;
		}
	}
}
