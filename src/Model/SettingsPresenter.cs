/*
 * Settings dialog presenter that copies values from a UserSettings instance into bindable
 * properties and collections when it is constructed. The dialog edits those copies, and the values
 * are written back and saved only when the dialog returns true. Namespaces, disabled alerts and
 * ignored alerts are held in observable collections. AlertsToDisable is rebuilt as all known
 * alerts minus the disabled ones after each change. After saving, a changed listen port and a
 * changed temp folder path each prompt the user to restart the profiler.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Caliburn.PresentationFramework.Filters;
using HibernatingRhinos.Profiler.BackEnd;
using HibernatingRhinos.Profiler.Client.Tracking;
using HibernatingRhinos.Profiler.Client.Views;
using log4net;

namespace HibernatingRhinos.Profiler.Client.Model
{
	public class SettingsPresenter : DialogPresenter
	{
		public SettingsPresenter(IDialogWindow view, UserSettings currentSettings)
			: base(view)
		{
			// _currentSettings must be set before ReadProperties reads from it, and
			// SynchronizeDisabledAlerts must run after it so the offered alerts exclude those
			// already disabled.
			_currentSettings = currentSettings;
            Title = "Settings";

			ReadProperties();
			SynchronizeDisabledAlerts();
		}

		public SettingsPresenter(UserSettings currentSettings)
			: this(new SettingsView(), currentSettings)
		{
		}

		/// <summary>
		/// The saved port stays in _currentSettings until WriteProperties compares it with this
		/// value to detect a change.
		/// </summary>
		public int ListenPort
		{
			get { return _listenPort; }
			set
			{
				_listenPort = value;
				NotifyOfPropertyChange("ListenPort");
			}
		}

		public bool AutoUpdate
		{
			get { return _autoUpdate; }
			set
			{
				_autoUpdate = value;
				NotifyOfPropertyChange("AutoUpdate");
			}
		}
        
		public int MaxRepeatedStatementsForSelectNPlusOne
		{
			get { return _maxRepeatedStatementsForSelectNPlusOne; }
			set
			{
				_maxRepeatedStatementsForSelectNPlusOne = value;
				NotifyOfPropertyChange("MaxRepeatedStatementsForSelectNPlusOne");
			}
		}

		public int MaxRowCountForExcessiveRowCountSuggestion
		{
			get { return _maxRowCountForExcessiveRowCountSuggestion; }
			set
			{
				_maxRowCountForExcessiveRowCountSuggestion = value;
				NotifyOfPropertyChange("MaxRowCountForExcessiveRowCountSuggestion");
			}
		}

		public int MaxRowCountForExcessiveRowCountWarning
		{
			get { return _maxRowCountForExcessiveRowCountWarning; }
			set
			{
				_maxRowCountForExcessiveRowCountWarning = value;
				NotifyOfPropertyChange("MaxRowCountForExcessiveRowCountWarning");
			}
		}

		public int MaxRepeatedStatementsForUsingStatementBatching
		{
			get { return _maxRepeatedStatementsForUsingStatementBatching; }
			set
			{
				_maxRepeatedStatementsForUsingStatementBatching = value;
				NotifyOfPropertyChange("MaxRepeatedStatementsForUsingStatementBatching");
			}
		}

		public int MaxNumberOfStatementsPerSession
		{
			get { return _maxNumberOfStatementsPerSession; }
			set
			{
				_maxNumberOfStatementsPerSession = value;
				NotifyOfPropertyChange("MaxNumberOfStatementsPerSession");
			}
		}

		public string TempFolderPath
		{
			get { return _tempFolderPath; }
			set
			{
				_tempFolderPath = value;
				NotifyOfPropertyChange("TempFolderPath");
			}
		}

		public int MaxNumberOfJoinsPerStatement
		{
			get { return _maxNumberOfJoinsPerStatement; }
			set
			{
				_maxNumberOfJoinsPerStatement = value;
				NotifyOfPropertyChange("MaxNumberOfJoinsPerStatement");
			}
		}

		/// <summary>
		/// These collections have no setters, and their contents reach the settings only when
		/// WriteProperties copies them.
		/// </summary>
		public ObservableCollection<string> Namespaces
		{
			get { return _namespaces; }
		}

		public ObservableCollection<string> DisabledAlerts
		{
			get { return _disabledAlerts; }
		}

		public ObservableCollection<string> AlertsToDisable
		{
			get { return _alertsToDisable; }
		}
	    
		public ObservableCollection<IgnoredAlertInfo> IgnoredAlerts
		{
			get { return _ignoredAlerts; }
		}

		public override bool? ShowDialog()
		{
			// Edits are written back only on an explicit true result; false or null discards them,
			// leaving the settings untouched.
			var show = base.ShowDialog();
			if (show.GetValueOrDefault())
				WriteProperties();
			return show;
		}

		private readonly ObservableCollection<string> _namespaces = new ObservableCollection<string>();
		private readonly ObservableCollection<string> _disabledAlerts = new ObservableCollection<string>();
		private readonly ObservableCollection<string> _alertsToDisable = new ObservableCollection<string>();
		private readonly ObservableCollection<IgnoredAlertInfo> _ignoredAlerts = new ObservableCollection<IgnoredAlertInfo>();
        private readonly ILog logger = LogManager.GetLogger(typeof (SettingsPresenter));
		private bool _autoUpdate;
		private int _maxRepeatedStatementsForSelectNPlusOne;
		private int _maxRowCountForExcessiveRowCountSuggestion;
		private int _maxRowCountForExcessiveRowCountWarning;
		private int _maxRepeatedStatementsForUsingStatementBatching;
		private int _maxNumberOfStatementsPerSession;
		private int _maxNumberOfJoinsPerStatement;
		private readonly UserSettings _currentSettings;
		private int _listenPort;
		private string _tempFolderPath;
		private bool _avoidTrackingFeaturesUsage;

		/// <summary>
		/// The Preview filter names CanAddNamespace as the guard, so empty or repeated namespaces
		/// are refused; for example, adding "Foo" a second time is rejected.
		/// </summary>
		[Preview("CanAddNamespace")]
		public string AddNamespace(string namespaceToAdd)
		{
			_namespaces.Add(namespaceToAdd);
			return string.Empty;
		}

		public bool CanAddNamespace(string namespaceToAdd)
		{
			// The comparison is ordinal and case-sensitive, so "Foo" and "foo" can both be added.
			return string.IsNullOrEmpty(namespaceToAdd) == false && !_namespaces.Contains(namespaceToAdd);
		}

		public void RemoveNamespace(string namespaceToRemove)
		{
			_namespaces.Remove(namespaceToRemove);
		}

		[Preview("CanDisableAlert")]
		public void DisableAlert(string alert)
		{
			_disabledAlerts.Add(alert);
			SynchronizeDisabledAlerts();
		}

		public bool CanDisableAlert(string alert)
		{
			return string.IsNullOrEmpty(alert) == false;
		}

		public void EnableAlert(string alert)
		{
			// Remove drops the first matching entry, and rebuilding AlertsToDisable then offers
			// the alert again.
			_disabledAlerts.Remove(alert);
			SynchronizeDisabledAlerts();
		}

		public void RemoveIgnoredAlert(IgnoredAlertInfo info)
		{
			_ignoredAlerts.Remove(info);
		}

		private void SynchronizeDisabledAlerts()
		{
			// The list is rebuilt from scratch each time: with all alerts A, B, C and B disabled,
			// it becomes A, C, in AllAlerts order.
			_alertsToDisable.Clear();
			foreach (var alert in AbstractStatementProcessor.AllAlerts.Except(_disabledAlerts))
			{
				_alertsToDisable.Add(alert);
			}
		}

		private void ReadProperties()
		{
			// Values go through the property setters, so loading also raises change notifications.
			ListenPort = _currentSettings.ListenPort;
			AutoUpdate = _currentSettings.AutoUpdate;
	        AvoidTrackingFeaturesUsage = _currentSettings.AvoidTrackingFeaturesUsage;

			MaxRepeatedStatementsForSelectNPlusOne = _currentSettings.Configuration.MaxRepeatedStatementsForSelectNPlusOne;
			MaxRowCountForExcessiveRowCountSuggestion = _currentSettings.Configuration.MaxRowCountForExcessiveRowCountSuggestion;
			MaxRowCountForExcessiveRowCountWarning = _currentSettings.Configuration.MaxRowCountForExcessiveRowCountWarning;
			MaxRepeatedStatementsForUsingStatementBatching = _currentSettings.Configuration.MaxRepeatedStatementsForUsingStatementBatching;
			MaxNumberOfStatementsPerSession = _currentSettings.Configuration.MaxNumberOfStatementsPerSession;
			MaxNumberOfJoinsPerStatement = _currentSettings.Configuration.MaxNumberOfJoinsPerStatement;
			TempFolderPath = _currentSettings.Configuration.TempFolderPath;
			// Entries are appended rather than replaced, which relies on the collections starting
			// empty; this holds because the method runs once, from the constructor.
			foreach (var ns in _currentSettings.Configuration.InfrastructureNamespaces)
			{
				_namespaces.Add(ns);
			}
			foreach (var alert in _currentSettings.Configuration.DisabledAlerts)
			{
				_disabledAlerts.Add(alert);
			}
	        foreach (var ignoredAlert in _currentSettings.Configuration.IgnoredAlertsOnStatements)
	        {
	            _ignoredAlerts.Add(ignoredAlert);
	        }
		}

	    public bool AvoidTrackingFeaturesUsage
	    {
            get { return _avoidTrackingFeaturesUsage;
            }
            set { _avoidTrackingFeaturesUsage = value;
            NotifyOfPropertyChange("AvoidTrackingFeaturesUsage");
	        }
	    }

	    private void WriteProperties()
		{
            _currentSettings.AutoUpdate = AutoUpdate;
            _currentSettings.AvoidTrackingFeaturesUsage = AvoidTrackingFeaturesUsage;
			// The old values are captured before they are overwritten so the restart prompt can
			// name both; changing the port from 8080 to 9090 produces "from 8080 to 9090".
			var listenPortChanged = _currentSettings.ListenPort != ListenPort;
			var oldListenPort = _currentSettings.ListenPort;
			_currentSettings.ListenPort = ListenPort;
			_currentSettings.Configuration.MaxRepeatedStatementsForSelectNPlusOne = MaxRepeatedStatementsForSelectNPlusOne;
			_currentSettings.Configuration.MaxRowCountForExcessiveRowCountSuggestion = MaxRowCountForExcessiveRowCountSuggestion;
			_currentSettings.Configuration.MaxRowCountForExcessiveRowCountWarning = MaxRowCountForExcessiveRowCountWarning;
			_currentSettings.Configuration.MaxRepeatedStatementsForUsingStatementBatching = MaxRepeatedStatementsForUsingStatementBatching;
			_currentSettings.Configuration.MaxNumberOfStatementsPerSession = MaxNumberOfStatementsPerSession;
			_currentSettings.Configuration.MaxNumberOfJoinsPerStatement = MaxNumberOfJoinsPerStatement;
			var tempFolderPathChanged = _currentSettings.Configuration.TempFolderPath != TempFolderPath;
			var oldTempFolderPath = _currentSettings.Configuration.TempFolderPath;
			_currentSettings.Configuration.TempFolderPath = TempFolderPath;
			// Each settings collection is cleared and refilled from the edited copy, so removals
			// made in the dialog are persisted as well.
			_currentSettings.Configuration.InfrastructureNamespaces.Clear();
			foreach (var ns in _namespaces)
			{
				_currentSettings.Configuration.InfrastructureNamespaces.Add(ns);
			}
			_currentSettings.Configuration.DisabledAlerts.Clear();
			foreach (var alert in _disabledAlerts)
			{
				_currentSettings.Configuration.DisabledAlerts.Add(alert);
			}
            _currentSettings.Configuration.IgnoredAlertsOnStatements.Clear();
            foreach (var alertInfo in _ignoredAlerts)
            {
                _currentSettings.Configuration.IgnoredAlertsOnStatements.Add(alertInfo);
            }
            
			// Settings are saved before any restart prompt, so the new values persist even if the
			// user declines to restart.
			_currentSettings.Save();

			if (listenPortChanged)
			{
				var message = string.Format("You chose to change the profiler's listening port from {0} to {1}. Restarting the profiler is required in order to continue.", oldListenPort, _currentSettings.ListenPort);
				PropmpToRestart(message);
			}

			// This is checked separately from the port, so changing both can raise two prompts in
			// turn.
			if (tempFolderPathChanged)
			{
				var message = string.Format("You chose to change the profiler's temp folder path from '{0}' to '{1}'. Restarting the profiler is required in order to continue.", oldTempFolderPath, _currentSettings.Configuration.TempFolderPath);
				PropmpToRestart(message);
			}
		}

		private void PropmpToRestart(string messsage)
		{
			// Any answer other than OK returns without restarting; the settings are already saved
			// at this point.
			if (System.Windows.MessageBox.Show(messsage, "Restart the profiler", MessageBoxButton.OKCancel) != MessageBoxResult.OK)
				return;
			logger.Info(messsage);
			// The cast requires the application's main window to be a MainWindow and throws
			// otherwise.
			var mainWindow = (MainWindow) Application.Current.MainWindow;
			mainWindow.Restart();
		}
	}
}
