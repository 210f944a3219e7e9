using System;
using System.Reflection;

namespace HibernatingRhinos.Profiler.Client.Extensions
{
	public static class LoadAssemblyUtil
	{
		/// <summary>
		/// Loads the assembly at the path; a failure goes to onError and gives false.
		/// </summary>
		public static bool VerifyThatAssemblyCanBeLoaded(string path, Action<Exception> onError)
		{
			try
			{
				Assembly.LoadFrom(path);
				return true;
			}
			catch (Exception e)
			{
				onError(e);
				return false;
			}
		}
	}
}
