/*
 * Pairs a display name with a token-to-word table; the single static Current instance is what the
 * client uses to name itself and to translate session names. It also lists the connection types
 * the profiler can open.
 */
using System.Collections.Generic;
using HibernatingRhinos.Profiler.BackEnd.Infrastructure.Connections;

namespace HibernatingRhinos.Profiler.BackEnd.Profiles
{
	/// <summary>
	/// The words and connection kinds of the profiler. Texts name its terms as [[token]]s, which
	/// Translate replaces with this profile's words.
	/// </summary>
	public class Profile
	{
		private static readonly Profile current = new Profile("Database Profiler", new Dictionary<string, string>
			{
				{ "[[sessions]]", "sessions" },
				{ "[[session]]", "session" },
				{ "[[Sessions]]", "Sessions" },
				{ "[[Session]]", "Session" },
			});

		private readonly Dictionary<string, string> words;

		public Profile(string displayName, Dictionary<string, string> words)
		{
			DisplayName = displayName;
			this.words = words;
		}

		public static Profile Current
		{
			get { return current; }
		}

		public static string CurrentProfileDisplayName
		{
			get { return Current.DisplayName; }
		}

		public string DisplayName { get; private set; }

		public string Translate(string text)
		{
			// String.Replace is ordinal and case-sensitive, hence both cases of each token;
			// "[[Session]] 3" becomes "Session 3". "[[session]]" ends in brackets, so it never
			// matches inside "[[sessions]]", and the table's order does not matter.
			foreach (var word in words)
				text = text.Replace(word.Key, word.Value);
			return text;
		}

		public IEnumerable<ConnectionDefinition> GetAvailableConnectionTypes()
		{
			// A new array on each call, holding only the SQL Server definition.
			return new ConnectionDefinition[] { new SqlServerConnectionDefinition() };
		}
	}
}
