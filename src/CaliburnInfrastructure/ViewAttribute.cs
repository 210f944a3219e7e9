using System;

namespace HibernatingRhinos.Profiler.Client.CaliburnInfrastructure
{
	/// <summary>
	/// The view that shows the class; App gives each such class a DataTemplate of it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ViewAttribute : Attribute
	{
		public ViewAttribute(Type viewType)
		{
			ViewType = viewType;
		}

		public Type ViewType { get; private set; }
	}
}
