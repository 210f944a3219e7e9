// Stands in for the maker's usage-tracking server, which cannot be had here: each feature use
// goes to the log instead.
using HibernatingRhinos.Profiler.Client.Model;
using log4net;

namespace HibernatingRhinos.Profiler.Client.Tracking
{
	public class TrackingService : ITrackingService
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(TrackingService));
		private readonly UserSettings settings;

		public TrackingService(UserSettings settings)
		{
			this.settings = settings;
		}

		public void Track(string category, string action, string label = null)
		{
			if (settings.AvoidTrackingFeaturesUsage)
				return;
			log.InfoFormat("Feature used: {0} / {1} / {2}", category, action, label);
		}
	}
}
