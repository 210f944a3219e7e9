using System;

namespace HibernatingRhinos.Profiler.Client.Startup
{
	/// <summary>
	/// Marks a field as a command-line argument. Nothing here parses the command line.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class ArgumentAttribute : Attribute
	{
		public ArgumentAttribute(ArgumentType type)
		{
			Type = type;
		}

		public ArgumentType Type { get; private set; }
	}

	[Flags]
	public enum ArgumentType
	{
		AtMostOnce = 0,
		Required = 1,
		Unique = 2,
		Multiple = 4,
	}
}
