/*
 * Builds and maintains the tab set shown for a selected Cosmos operation. The constructor starts
 * with details, operation stats, alerts and stack trace, and activates details. On each change of
 * the selected statement, EnsureProperSummaries adds or closes tabs to match the operation's data,
 * then pushes the operation into every remaining tab. Query metrics and client diagnostics tabs
 * are created up front but only appear once a selected operation carries their data.
 */
using Caliburn.Micro;
using HibernatingRhinos.Profiler.Client.Cosmos;
using HibernatingRhinos.Profiler.Client.Tracking;
using BackendBridge = HibernatingRhinos.Profiler.BackEnd.BackendBridge;
using System.ComponentModel;
using System.Linq;

namespace HibernatingRhinos.Profiler.Client.Statements.Cosmos;

public class CosmosOperationSummaryModel : SummaryModelBase
{
    /// <summary>
    /// Kept as fields so the same instances can be re-inserted or closed on each selection change,
    /// and cleared in Clear.
    /// </summary>
    private CosmosOperationStatsModel cosmosOperationStats = new();
    private CosmosQueryMetricsModel cosmosQueryMetrics = new();
    private CosmosClientDiagnosticStatisticsModel clientDiagnosticStatistics = new();

    public CosmosOperationSummaryModel(
        SessionStatementsModel statements,
        BackendBridge backendBridge,
        ITrackingService trackingService
    ) : base(statements, backendBridge, trackingService)
    {
        details = new StatementDetailsModel(trackingService);

        Items.Add(details);
        Items.Add(cosmosOperationStats);
        Items.Add(alerts);
        Items.Add(stackTrace);

        this.ActivateItem(details);
    }

    /// <summary>
    /// Only reacts to the SelectedStatement property; every other property change is ignored.
    /// </summary>
    protected override void EnsureProperSummaries(object s, PropertyChangedEventArgs e)
    {
        if (e.PropertyName != "SelectedStatement")
        {
            return;
        }

        // A missing or non-Cosmos selection rebuilds all tabs as new, empty instances and restores
        // the constructor's initial four-tab layout.
        if (statements.SelectedStatement is not CosmosOperationModel selectedOperation)
        {
            Items.Clear();
            details = new StatementDetailsModel(trackingService);
            alerts = new StatementAlertsModel();
            stackTrace = new StatementStackTraceModel();
            cosmosOperationStats = new CosmosOperationStatsModel();
            cosmosQueryMetrics = new CosmosQueryMetricsModel();
            clientDiagnosticStatistics = new CosmosClientDiagnosticStatisticsModel();

            Items.Add(details);
            Items.Add(cosmosOperationStats);
            Items.Add(alerts);
            Items.Add(stackTrace);

            this.ActivateItem(details);
            return;
        }

        // Closing here is not final: the later checks can still re-insert operation stats (if not
        // a batch), client diagnostics and query metrics for an aggregate.
        if (selectedOperation.IsAggregate)
        {
            this.CloseItem(alerts);
            this.CloseItem(stackTrace);
            this.CloseItem(cosmosOperationStats);
            this.CloseItem(cosmosQueryMetrics);
            this.CloseItem(clientDiagnosticStatistics);
        }
        else if (selectedOperation.Alerts != null)
        {
            if (!Items.Contains(alerts))
            {
                // Index 1 keeps alerts right after details, although an operation stats tab
                // inserted below then takes index 1 and pushes alerts down.
                Items.Insert(1, alerts);
            }

            if (!Items.Contains(stackTrace))
            {
                Items.Add(stackTrace);
            }
        }

        // Worked order starting from only details, with alerts, diagnostics and metrics all
        // present: alerts and stack trace give [details, alerts, stackTrace], stats at 1 gives
        // [details, stats, alerts, stackTrace], diagnostics at 2 and then metrics at 2 give
        // [details, stats, metrics, diagnostics, alerts, stackTrace].
        if (!selectedOperation.IsBatchOperation)
        {
            if (!Items.Contains(cosmosOperationStats))
            {
                Items.Insert(1, cosmosOperationStats);
            }
        }
        else
        {
            this.CloseItem(cosmosOperationStats);
        }

        // The diagnostics tab is shown if any one of the three statistics groups is present.
        if (selectedOperation.ClientDiagnosticStatistics?.CosmosClientScopes != null ||
            selectedOperation.ClientDiagnosticStatistics?.StoreStatistics != null ||
            selectedOperation.ClientDiagnosticStatistics?.AddressResolutionStatistics != null)
        {
            if (!Items.Contains(clientDiagnosticStatistics))
            {
                Items.Insert(2, clientDiagnosticStatistics);
            }
        }
        else
        {
            this.CloseItem(clientDiagnosticStatistics);
        }

        // The null-conditional chain turns a missing header, metrics object or stats list into a
        // false comparison, so the tab closes.
        if (selectedOperation.ResponseHeaders?.QueryMetrics?.AllStats?.Count > 0)
        {
            if (!Items.Contains(cosmosQueryMetrics))
            {
                Items.Insert(2, cosmosQueryMetrics);
            }
        }
        else
        {
            this.CloseItem(cosmosQueryMetrics);
        }

        // Runs after the tab set is settled, so only tabs still in Items receive the new
        // operation.
        Items.Apply(x => x.UpdateStatement(selectedOperation));
    }

    /// <summary>
    /// The base clear is followed by clearing the three Cosmos-specific tabs, which this class
    /// owns.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        cosmosOperationStats.Clear();
        cosmosQueryMetrics.Clear();
        clientDiagnosticStatistics.Clear();
    }
}
