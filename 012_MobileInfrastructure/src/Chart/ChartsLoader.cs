using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.DataStore;
using Core.Tools.Cancellation;
using Mobile.Domain.Chart;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Extensions;

namespace Mobile.Infrastructure.Chart;

/// <summary>
/// Loads the charts that the account server keeps for the user: the charts of a workspace (metadata only, or with
/// their JSON) and charts by id. A failed request throws; a cancelled one gives an empty list.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IChartsLoader))]
public class ChartsLoader : IChartsLoader
{
    private readonly ICIdCommunicator _cIdCommunicator;
    private readonly IChartMetadataTranslator _chartMetadataTranslator;
    private readonly IFullChartTranslator _fullChartTranslator;

    public ChartsLoader(ICIdCommunicator cIdCommunicator, IChartMetadataTranslator chartMetadataTranslator,
        IFullChartTranslator fullChartTranslator)
    {
        _cIdCommunicator = cIdCommunicator;
        _chartMetadataTranslator = chartMetadataTranslator;
        _fullChartTranslator = fullChartTranslator;
    }

    public async Task<IReadOnlyCollection<IChartMetadata>> LoadMetadataListAsync(string workspaceName,
        IPublicCancellationToken cancellationToken)
    {
        var charts = await LoadWorkspace(workspaceName, false, cancellationToken);
        return charts.Select(_chartMetadataTranslator.Translate).ToList();
    }

    public async Task<IReadOnlyCollection<IFullChart>> LoadFullListAsync(string workspaceName,
        IPublicCancellationToken cancellationToken)
    {
        var charts = await LoadWorkspace(workspaceName, true, cancellationToken);
        return charts.Select(_fullChartTranslator.Translate).ToList();
    }

    public async Task<IReadOnlyCollection<IFullChart>> LoadByIdsListAsync(IEnumerable<string> ids,
        IPublicCancellationToken cancellationToken)
    {
        var request = new ProtoUPSv1ChartByUuidListReq();
        request.Uuid.AddRange(ids);
        if (request.Uuid.Count == 0)
        {
            return [];
        }

        var response = await _cIdCommunicator.SendRequestAsTask<ProtoUPSv1ChartByUuidListRes>(request, cancellationToken);
        if (cancellationToken.IsCanceled)
        {
            return [];
        }

        if (response?.Succeed != true || response.Response == null)
        {
            throw new InvalidOperationException("Failed to load charts by id");
        }

        return response.Response.Chart.Select(_fullChartTranslator.Translate).ToList();
    }

    private async Task<IReadOnlyCollection<ProtoUPSv1Chart>> LoadWorkspace(string workspaceName, bool includeData,
        IPublicCancellationToken cancellationToken)
    {
        // The last used workspace is known at start, before the account server's connection is signed in.
        await _cIdCommunicator.ReadyAsync(cancellationToken);
        var request = new ProtoUPSv1ChartListReq { Workspace = workspaceName, IncludeData = includeData };
        var response = await _cIdCommunicator.SendRequestAsTask<ProtoUPSv1ChartListRes>(request, cancellationToken);
        if (cancellationToken.IsCanceled)
        {
            return [];
        }

        if (response?.Succeed != true || response.Response == null)
        {
            throw new InvalidOperationException($"Failed to load the charts of workspace {workspaceName}");
        }

        return response.Response.Chart;
    }
}
