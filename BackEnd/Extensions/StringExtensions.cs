using System.Text.RegularExpressions;

namespace HibernatingRhinos.Profiler.BackEnd.Extensions
{
	public static class StringExtensions
	{
		/// <summary>
		/// "FilterByStarredSessions" reads "Filter by starred sessions".
		/// </summary>
		public static string MakeStatementFromPascalCase(this string text)
		{
			return Regex.Replace(text, "(?<!^)[A-Z]", match => " " + match.Value.ToLowerInvariant());
		}
	}
}
