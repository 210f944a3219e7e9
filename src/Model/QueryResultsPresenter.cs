/*
 * Dialog presenter that runs the captured statement against the user's current connection and
 * shows the data tables it returns. ExecuteQuery clears the previous error and tables, then runs
 * the query on a background thread. QueryCompleted wraps each result table in a DataTableModel and
 * selects the first one. Errors from the executer or from loading the connection's assembly are
 * stored in Exception. Retry and ExecuteQuery call each other to ask the user for a connection
 * when none is set.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using HibernatingRhinos.Profiler.BackEnd;
using HibernatingRhinos.Profiler.BackEnd.Bridge;
using HibernatingRhinos.Profiler.Client.Model.Connections;
using HibernatingRhinos.Profiler.Client.Services;
using HibernatingRhinos.Profiler.Client.Tracking;
using HibernatingRhinos.Profiler.Client.Views;
using HibernatingRhinos.Profiler.Client.Extensions;
using Caliburn.PresentationFramework.Invocation;

namespace HibernatingRhinos.Profiler.Client.Model
{
	public class QueryResultsPresenter : DialogPresenter
	{
		private readonly QueryExecuter queryExecuter;
		private readonly ITrackingService trackingService;
		private Exception exception;
		private DataTableModel selectedTable;
		public QueryResultsPresenter(IDialogWindow view) 
			: base(view)
		{
		}

		public QueryResultsPresenter(QueryExecuter queryExecuter, ITrackingService trackingService)
			: this(new QueryResultsView())
		{
			this.queryExecuter = queryExecuter;
			this.trackingService = trackingService;
			// The handler stays subscribed for the presenter's lifetime; DisplayError wraps the
			// message and its cause into Exception for the view.
			this.queryExecuter.Error += DisplayError;
			Tables = new ObservableCollection<DataTableModel>();
		}

		public ObservableCollection<DataTableModel> Tables { get; private set; }

		public DataTableModel SelectedTable
		{
			get { return selectedTable; }
			set
			{
				// The old table's flag is cleared before the new one is set, so this setter leaves
				// at most one table flagged; setting null clears the flag only.
				if (selectedTable != null)
					selectedTable.IsSelected = false;
				selectedTable = value;
				if (selectedTable != null)
					selectedTable.IsSelected = true;
				NotifyOfPropertyChange("SelectedTable");
			}
		}

		public StatementSnapshot Statement
		{
			get { return queryExecuter.Statement; }
		}

		public Exception Exception
		{
			get { return exception; }
			set
			{
				exception = value;
				NotifyOfPropertyChange("Exception");
			}
		}

		public bool Retry()
		{
			var connectionDialog = new EditConnectionPresenter(new EditConnectionView(), trackingService);
			// A cancelled or closed connection dialog (false or null) returns false without
			// running the query.
			if (connectionDialog.ShowDialog() != true)
				return false;
			return ExecuteQuery();
		}

		public bool ExecuteQuery()
		{
			ConnectionInfo con = UserSettings.Default.CurrentConnection;

			// With no saved connection the user is asked for one first, and Retry then calls back
			// into this method.
			if (con == null)
				return Retry();
			if (string.IsNullOrEmpty(con.FullPathToAssembly) == false)
			{
				if (LoadAssemblyUtil.VerifyThatAssemblyCanBeLoaded(con.FullPathToAssembly, e => DisplayError("Could not load assembly", e)) == false)
					return false;
			}
			Exception = null;
			Tables.Clear();
			// Tables stays empty until QueryCompleted refills it from queryExecuter.Data.
			Execute.OnBackgroundThread(() => queryExecuter.Execute(con), QueryCompleted);
			return true;
		}

		public void DisplayError(string error, Exception exception)
		{
			Exception = new Exception(error, exception);
		}

		private void QueryCompleted(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
		{
			foreach (DataTable table in queryExecuter.Data.Tables)
			{
				Tables.Add(new DataTableModel(table));
			}
			if (Tables.Count > 0)
				SelectedTable = Tables[0];
		}
	}
}
