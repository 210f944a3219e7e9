/*
 * Loads the saved connection into editable properties, or a blank ConnectionInfo when none is
 * saved, and offers the class names of the profile's connection types. On OK, ShowDialog records a
 * tracking event, replaces the saved connection with a new ConnectionInfo built from the fields,
 * and saves the settings file.
 */
using System.Collections.Generic;
using System.Linq;
using HibernatingRhinos.Profiler.BackEnd.Profiles;
using HibernatingRhinos.Profiler.Client.Tracking;
using HibernatingRhinos.Profiler.Client.Views;

namespace HibernatingRhinos.Profiler.Client.Model.Connections
{
	/// <summary>
	/// Edits the current connection; OK stores it in the user settings.
	/// </summary>
	public class EditConnectionPresenter : DialogPresenter
	{
		private readonly ITrackingService trackingService;

		public EditConnectionPresenter(IDialogWindow view, ITrackingService trackingService)
			: base(view)
		{
			this.trackingService = trackingService;
			Title = "Connection";
			var current = UserSettings.Default.CurrentConnection ?? new ConnectionInfo();
			ConnectionTypeName = current.ConnectionTypeName;
			ConnectionString = current.ConnectionString;
			FullPathToAssembly = current.FullPathToAssembly;
			ConnectionTypes = Profile.Current.GetAvailableConnectionTypes().Select(x => x.ClassName).ToList();
		}

		public IList<string> ConnectionTypes { get; private set; }
		public string ConnectionTypeName { get; set; }
		public string ConnectionString { get; set; }
		public string FullPathToAssembly { get; set; }

		public override bool? ShowDialog()
		{
			var result = base.ShowDialog();
			// A null or false result, from cancelling or closing, skips saving, so the edits are
			// dropped.
			if (result == true)
			{
				trackingService.Track("Connections", "Edit", ConnectionTypeName);
				UserSettings.Default.CurrentConnection = new ConnectionInfo
					{
						ConnectionTypeName = ConnectionTypeName,
						ConnectionString = ConnectionString,
						FullPathToAssembly = FullPathToAssembly,
					};
				UserSettings.Default.Save();
			}
			return result;
		}
	}
}
