/*
 * Presents a query execution plan as a flat list of steps and marks the costliest ones.
 * GetQueryPlan fetches a plan live over the current connection and finds an IShowPlanService by
 * naming convention, while LoadQueryPlan parses a saved .sqlplan file. Both paths call
 * InitializeStepsModel and then AnalyzeStepCost, in that order, because the cost pass reads Steps.
 * With no current connection, Retry opens the connection editor and tries again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using HibernatingRhinos.Profiler.BackEnd.Infrastructure.Connections;
using HibernatingRhinos.Profiler.BackEnd.Profiles;
using HibernatingRhinos.Profiler.Client.Model.Connections;
using HibernatingRhinos.Profiler.Client.Model.Statements;
using HibernatingRhinos.Profiler.Client.Services;
using HibernatingRhinos.Profiler.Client.Services.QueryPlan;
using HibernatingRhinos.Profiler.Client.Tracking;
using HibernatingRhinos.Profiler.Client.Views;
using HibernatingRhinos.Profiler.Client.Views.QueryPlan;
using log4net;
using Microsoft.Win32;

namespace HibernatingRhinos.Profiler.Client.Model.QueryPlan
{
    public class QueryPlanModel : DialogPresenter
    {
        /// <summary>
        /// Share of steps flagged costly, rounded up: 30 steps give ceiling(1.5) = 2, and a single
        /// step still gives 1.
        /// </summary>
        private const double PercentOfCostlyItems = 0.05; // 5% of items will be marked as costly
        private ILog log = LogManager.GetLogger(typeof(QueryPlanModel));

        private readonly ITrackingService trackingService;

        private QueryPlanStepModel selectedStep;
        private bool displayZoomPanel;
        private IList<QueryPlanStepModel> steps;

        public QueryPlanModel(IStatementModel statement, ITrackingService trackingService) : base(new QueryPlanView())
        {
        	this.trackingService = trackingService;
            Statement = statement;
        }

        public bool DisplayZoomPanel
        {
            get { return displayZoomPanel; }
            set
            {
                displayZoomPanel = value;
                this.NotifyOfPropertyChange(() => DisplayZoomPanel);
            }
        }

        public bool UserHasHiddenZoomPanel { get; private set; }

        public void ToggleZoomPanel()
        {
            // Set on every toggle, including one that shows the panel, and never cleared here.
            UserHasHiddenZoomPanel = true;
            DisplayZoomPanel = !DisplayZoomPanel;
        }

        private IStatementModel Statement { get; set; }

        public IList<QueryPlanStepModel> Steps
        {
            get { return steps; }
            set
            {
                steps = value;
                this.NotifyOfPropertyChange(() => Steps);
            }
        }

        public QueryPlanStepModel SelectedStep
        {
            get
            {
                return selectedStep;
            }
            set
            {
                selectedStep = value;
                NotifyOfPropertyChange("SelectedStep");
            }
        }

        public void SelectedStepChanged(QueryPlanStepModel step)
        {
            SelectedStep = step;
        }

        private static Type InferServiceTypeFromConnection(ConnectionInfo connection)
        {
            // Finds the connection definition by ClassName and takes its runtime type name; First
            // throws if no definition matches.
            string connectionTypeName = Profile.Current.GetAvailableConnectionTypes().First(x => x.ClassName == connection.ConnectionTypeName).GetType().Name;
            // Naming convention: a definition type named XConnectionDefinition maps to a service
            // type named XShowPlanService, looked up by simple name in this assembly.
            string serviceTypeName = connectionTypeName.Replace("ConnectionDefinition", "ShowPlanService");
            Type serviceType = System.Reflection.Assembly.GetExecutingAssembly().GetTypes().FirstOrDefault(x => x.Name == serviceTypeName);
            if (serviceType == null)
            {
                throw new NotSupportedException(string.Format("Unable to locate an implementation of {2} that supports {0}. Expected to find a type named {1}. ", connectionTypeName, serviceTypeName, typeof(IShowPlanService).Name));
            }

            return serviceType;
        }

        public bool GetQueryPlan()
        {
            ConnectionInfo currentConnection = UserSettings.Default.CurrentConnection;
            if (currentConnection == null)
            {
                // Retry shows the connection editor and calls back into this method, so the cycle
                // repeats until a connection exists or the user cancels.
                return Retry();
            }

            Type serviceType = InferServiceTypeFromConnection(currentConnection);

            var builder = ConnectionBuilder.BuildConnectionFromInfo(currentConnection);
            if (builder.WasSuccessful == false)
            {
                // A failed build returns false without showing a message.
                return false;
            }

            // The connection is disposed when the method leaves this block, whether it got a plan
            // or failed.
            using (var connection = builder.Connection)
            {
                connection.ConnectionString = currentConnection.ConnectionString;
                string statementText = Statement.Text;

                // The service type needs a constructor that takes the statement text and the
                // connection, in that order.
                IShowPlanService service = (IShowPlanService)Activator.CreateInstance(serviceType, statementText, connection);
                QueryPlanStep root;
                try
                {
                    // The connection is opened only if it is not already open; a failure here is
                    // reported the same way as a failure in GetPlan.
                    if (connection.State != System.Data.ConnectionState.Open)
                        connection.Open();
                    root = service.GetPlan();
                }
                catch(Exception e)
                {
                    // Errors are logged, shown in a message box, and false is returned; errors
                    // raised later while building the step models are not caught here.
                    log.Error("Could not get query plan", e);
                    MessageBox.Show(e.Message,
                                    "Could not get query plan", MessageBoxButton.OK,
                                    MessageBoxImage.Hand);
                    return false;
                }
                InitializeStepsModel(root);
                AnalyzeStepCost();
                return true;
            }
        }

        private void AnalyzeStepCost()
        {
            // Sorting ascending and then reversing puts the highest cost first, and it works on a
            // copy, so Steps keeps its tree order.
            var stepsList = Steps.ToList();
            stepsList.Sort(QueryStepsComparer);
            stepsList.Reverse();

            // After InitializeStepsModel, Steps always holds at least the root, so at least one
            // step is marked.
            int topItemsCount = (int)Math.Ceiling(stepsList.Count * PercentOfCostlyItems);
            foreach (var step in stepsList.Take(topItemsCount))
            {
                step.IsCostly = true;
            }
        }

        private void InitializeStepsModel(QueryPlanStep rootStep)
        {
            // A root with exactly one child is skipped, and that child becomes the top step.
            var rootModel = (rootStep.Children.Count() == 1) ? new QueryPlanStepModel(rootStep.Children.First()) : new QueryPlanStepModel(rootStep);
            var items = GetAllStepsFromRoot(rootModel);
            items.Insert(0, rootModel);

            Steps = items;
        }

        private static int QueryStepsComparer(QueryPlanStepModel x, QueryPlanStepModel y)
        {
            double xEstimatedCost;
            // Costs that do not parse as a double in the current culture count as 0; for example
            // "12.5" against an unparseable cost returns 1.
            bool isXEstimatedCost = Double.TryParse(x.Cost, out xEstimatedCost);
            xEstimatedCost = (isXEstimatedCost) ? (xEstimatedCost) : (0.0);
            double yEstimatedCost;
            bool isYEstimatedCost = Double.TryParse(y.Cost, out yEstimatedCost);
            yEstimatedCost = (isYEstimatedCost) ? (yEstimatedCost) : (0.0);
            if (xEstimatedCost == yEstimatedCost)
                return 0;
            return (xEstimatedCost > yEstimatedCost) ? 1 : -1;
        }

        private static List<QueryPlanStepModel> GetAllStepsFromRoot(QueryPlanStepModel root)
        {
            List<QueryPlanStepModel> subSteps = new List<QueryPlanStepModel>();
            // Direct children come before any grandchildren: for root R with children A and B,
            // where A has child A1, the result is A, B, A1, which is not depth-first order.
            subSteps.AddRange(root.Children);
            foreach (var childStep in root.Children)
            {
                subSteps.AddRange(GetAllStepsFromRoot(childStep));
            }

            return subSteps;
        }


        public bool LoadQueryPlan()
        {
            // This service is used only to parse the file, so it gets no statement text and no
            // connection.
            var showPlanService = new SqlServerShowPlanService(string.Empty, null);
            var ofd = new OpenFileDialog
                          {
                              CheckFileExists = true,
                              Filter = "SQL Query Plan|*.sqlplan",
                              Title = Profile.CurrentProfileDisplayName,
                          };
            // Cancelling the file dialog returns false and leaves Steps unchanged.
            if (ofd.ShowDialog() != true)
                return false;

            XDocument document;
            // DTDs are ignored and no resolver is set, so no external resources are fetched while
            // the file is read.
            var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            using (var stream = ofd.OpenFile())
            using (var reader = XmlReader.Create(new StreamReader(stream), readerSettings))
                document = XDocument.Load(reader);

            QueryPlanStep root = showPlanService.LoadPlanFrom(document);
            InitializeStepsModel(root);
            AnalyzeStepCost();

            return true;
        }

        public bool Retry()
        {
            var editConnection = new EditConnectionPresenter(new EditConnectionView(), trackingService);
            // A cancelled editor returns false; otherwise the whole fetch is tried again.
            if (editConnection.ShowDialog() != true)
                return false;
            return GetQueryPlan();
        }
    }
}
