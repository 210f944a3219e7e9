// Stand-in for Caliburn v1's action filters. The views read nothing from them: their code-behind
// checks the Can... method that Preview names before calling the action.
using System;

namespace Caliburn.PresentationFramework.Filters
{
	[AttributeUsage(AttributeTargets.Method)]
	public class PreviewAttribute : Attribute
	{
		public PreviewAttribute(string methodName)
		{
			MethodName = methodName;
		}

		public string MethodName { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class DependenciesAttribute : Attribute
	{
		public DependenciesAttribute(params string[] dependencies)
		{
			Dependencies = dependencies;
		}

		public string[] Dependencies { get; private set; }
	}
}
