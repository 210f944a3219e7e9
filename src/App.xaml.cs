/*
 * Starts the client. It sets up a log file and an error dialog for unhandled UI exceptions, and
 * registers the shared models in a SimpleContainer that both Caliburn's IoC and the common
 * ServiceLocator read. It maps each presenter type to its view through data templates. It then
 * shows the main window and starts the session and statistics pollers. Only at the end does it
 * open the listening port, so the window is up even when the port cannot be bound.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows;
using Caliburn.Micro;
using CommonServiceLocator;
using HibernatingRhinos.Profiler.BackEnd;
using HibernatingRhinos.Profiler.BackEnd.Profiles;
using HibernatingRhinos.Profiler.Client.CaliburnInfrastructure;
using HibernatingRhinos.Profiler.Client.Host.ErrorReporting;
using HibernatingRhinos.Profiler.Client.Infrastructure;
using HibernatingRhinos.Profiler.Client.Model;
using HibernatingRhinos.Profiler.Client.Model.Filtering;
using HibernatingRhinos.Profiler.Client.Model.Sessions;
using HibernatingRhinos.Profiler.Client.Tracking;
using HibernatingRhinos.Profiler.Client.Views;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace HibernatingRhinos.Profiler.Client
{
	public partial class App : Application
	{
		private BackendBridge bridge;

		protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);
			var settings = UserSettings.Default;
			var settingsFolder = Path.GetDirectoryName(UserSettings.DefaultPath);
			// The folder must exist before the log appender and the filter file write into it.
			Directory.CreateDirectory(settingsFolder);
			var log = new FileAppender { File = Path.Combine(settingsFolder, "profiler.log"), Layout = new PatternLayout("%date %-5level %logger - %message%newline") };
			log.ActivateOptions();
			BasicConfigurator.Configure(log);
			DispatcherUnhandledException += (sender, args) =>
				{
					// Marking the exception handled keeps the application running after the report
					// dialog closes.
					args.Handled = true;
					var report = new ErrorReportView();
					report.ExceptionText.Text = args.Exception.ToString();
					report.ShowDialog();
				};

			var container = new SimpleContainer();
			// The provider builds a new locator on each ServiceLocator.Current read, all over the
			// same container.
			ServiceLocator.SetLocatorProvider(() => new ContainerServiceLocator(container));
			// Caliburn's IoC statics are bound here so that IoC.Get, which SessionView uses,
			// resolves from this container.
			IoC.GetInstance = container.GetInstance;
			IoC.GetAllInstances = type => container.GetAllInstances(type);
			IoC.BuildUp = container.BuildUp;

			bridge = new BackendBridge(settings.Configuration);
			var trackingService = new TrackingService(settings);
			var applicationModel = new ApplicationModel(bridge, trackingService);
			container.Instance<ITrackingService>(trackingService);
			container.Instance(applicationModel);
			// Loading the saved filters resolves ApplicationModel, so it comes after it.
			var filterService = new FilterServiceModel(Path.Combine(settingsFolder, "filters.json"));
			container.Instance(filterService);
			// Registered per request, so each resolve builds a new filter object.
			foreach (var filterType in new AvailableFiltersProvider().Items)
				container.RegisterPerRequest(filterType, null, filterType);

			MvpConfiguration.InferViewsFromPresenters(Resources);
			foreach (var type in typeof(App).Assembly.GetTypes())
			{
				// A type with a ViewAttribute gets a DataTemplate keyed by its type that builds
				// the named view, so any content of that type renders with that view.
				var view = (ViewAttribute)Attribute.GetCustomAttribute(type, typeof(ViewAttribute));
				if (view != null)
					Resources.Add(new DataTemplateKey(type), new DataTemplate(type) { VisualTree = new FrameworkElementFactory(view.ViewType) });
			}

			new MainWindow(applicationModel, filterService, bridge).Show();
			new SessionsPoller(bridge, applicationModel).Start();
			new OpenSessionStatisticsManager(bridge, () => applicationModel.Navigator.Sessions.Items.ToArray()).Start();
			try
			{
				// A SocketException here is reported in a dialog, and the client goes on running
				// without listening.
				bridge.Start(settings.ListenPort);
			}
			catch (SocketException exception)
			{
				new MessagePresenter
					{
						Title = Profile.CurrentProfileDisplayName,
						Message = string.Format("Could not listen on port {0}, so no profiled application can reach the profiler: {1}", settings.ListenPort, exception.Message),
					}.ShowDialog();
			}
		}

		protected override void OnExit(ExitEventArgs e)
		{
			// bridge stays null when startup fails before it is built.
			if (bridge != null)
				bridge.Dispose();
			base.OnExit(e);
		}
	}
}
