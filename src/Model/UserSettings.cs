using System;
using System.IO;
using HibernatingRhinos.Profiler.BackEnd;
using HibernatingRhinos.Profiler.Client.Model.Connections;
using Newtonsoft.Json;

namespace HibernatingRhinos.Profiler.Client.Model
{
	/// <summary>
	/// The user's settings, kept as JSON in a file. Default reads DefaultPath once.
	/// </summary>
	public class UserSettings
	{
		public static string DefaultPath = Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DatabaseProfiler", "settings.json");

		private static UserSettings defaultSettings;
		private readonly string path;

		public UserSettings(string path)
		{
			this.path = path;
			ListenPort = 22900;
			AutoUpdate = true;
			Configuration = new ProfilerConfiguration();
			// Replace, so the saved lists take the place of the defaults instead of adding to them.
			if (File.Exists(path))
				JsonConvert.PopulateObject(File.ReadAllText(path), this, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
		}

		public static UserSettings Default
		{
			get { return defaultSettings ?? (defaultSettings = new UserSettings(DefaultPath)); }
		}

		public int ListenPort { get; set; }
		public bool AutoUpdate { get; set; }
		public bool AvoidTrackingFeaturesUsage { get; set; }
		public ProfilerConfiguration Configuration { get; set; }
		public ConnectionInfo CurrentConnection { get; set; }

		public void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, JsonConvert.SerializeObject(this, Formatting.Indented));
		}
	}
}
