/*
 * Query statistics tab that holds the selected Cosmos operation for its view, raising a change
 * notification whenever the operation is set or cleared.
 */
using HibernatingRhinos.Profiler.Client.Cosmos;
using HibernatingRhinos.Profiler.Client.Infrastructure;
using Caliburn.Micro;

namespace HibernatingRhinos.Profiler.Client.Statements.Cosmos;

public class CosmosQueryMetricsModel: ScreenWithoutViewCache, IStatementSummaryScreen
{
    private CosmosOperationModel operation;

    public CosmosQueryMetricsModel()
    {
        DisplayName = "QUERY STATS";
    }

    public CosmosOperationModel Operation
    {
        get => operation;
        set
        {
            operation = value;
            NotifyOfPropertyChange(() => Operation);
        }
    }

    public void Clear()
    {
        Operation = null;
    }

    /// <summary>
    /// Anything other than a Cosmos operation is ignored, so the previously shown operation stays
    /// in place.
    /// </summary>
    public void UpdateStatement(IStatementModel model)
    {
        if (model is CosmosOperationModel operationModel)
            Operation = operationModel;
    }
}
