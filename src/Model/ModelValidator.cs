using System.Text.RegularExpressions;

namespace HibernatingRhinos.Profiler.Client.Model
{
	public static class ModelValidator
	{
		private static readonly Regex emailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s.]+$");

		/// <summary>
		/// True when the address is NOT valid. An empty address is valid: giving one is optional.
		/// </summary>
		public static bool EmailValidator(string email)
		{
			return string.IsNullOrEmpty(email) == false && emailPattern.IsMatch(email) == false;
		}
	}
}
