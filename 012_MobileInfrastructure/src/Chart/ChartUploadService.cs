/*
 * Uploads a chart in two steps over the communicator. First it sends a metadata update carrying
 * the chart id, workspace, symbol and period. Then it sends a data update whose Delta list holds
 * one serialized delta entry per chart part. Both requests use the caller's cancellation token,
 * and a failed result on either step throws InvalidOperationException, so the data update is never
 * sent when the metadata update fails. The returned result carries the server's last-update time
 * taken from the data response.
 */
using Core.Container;
using Core.Protobuf.DataStore;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Time;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.JsonSerialization;

namespace Mobile.Infrastructure.Chart;

[Export(InstanceKind.Singleton, typeof(IChartUploadService))]
public class ChartUploadService : ReadyStatusWrapper, IChartUploadService
{
    private readonly IChartDeltaEntryFactory _chartDeltaEntryFactory;
    private readonly ICIdCommunicator _cIdCommunicator;
    private readonly IJsonSerializationService _jsonSerializationService;
    
    public ChartUploadService(IChartDeltaEntryFactory chartDeltaEntryFactory, IJsonSerializationService jsonSerializationService, ICIdCommunicator cIdCommunicator) : base(cIdCommunicator)
    {
        _chartDeltaEntryFactory = chartDeltaEntryFactory;
        _jsonSerializationService = jsonSerializationService;
        _cIdCommunicator = cIdCommunicator;
    }

    /// <summary>
    /// GeneralSettings, ChartOptions and ChartPanels go through NotNull, while Collection,
    /// ChartColors, Indicators, Drawings and CBots are simply left out of the upload when they are
    /// null.
    /// </summary>
    public async Task<ChartUploadResult> Upload(ChartJson chartJson, string chartId, string workspaceId, IPublicCancellationToken publicCancellationToken)
    {
        var metaUpdateReqest = new ProtoUPSv1ChartMetaUpdateReq()
        {
            Uuid         = chartId,
            Workspace    = workspaceId,
            SymbolName   = chartJson.GeneralSettings.NotNull().SymbolName,
            Period       = chartJson.GeneralSettings.NotNull().Period
        };

        var metaUpdateResult = await _cIdCommunicator.SendRequestAsTask<ProtoUPSv1ChartMetaUpdateRes>(metaUpdateReqest, publicCancellationToken);
        
        if (!metaUpdateResult.Succeed)
        {
            throw new InvalidOperationException("Failed to upload chart");
        }

        // Deltas are appended in a fixed order: general settings, chart options, collection,
        // colors, then each panel, indicator, drawing and cBot. Each one is built by the factory
        // with its type tag and serialized to a string.
        var dataUpdateRequest = new ProtoUPSv1ChartDataUpdateReq { Uuid = chartId };

        dataUpdateRequest.Delta.Add(_jsonSerializationService.Serialize(_chartDeltaEntryFactory.Create(ChartDeltaEntryType.GeneralSettings,
                chartJson.GeneralSettings.NotNull())));
        dataUpdateRequest.Delta.Add(_jsonSerializationService.Serialize(_chartDeltaEntryFactory.Create(ChartDeltaEntryType.ChartOptions,
                chartJson.ChartOptions.NotNull())));

        if (chartJson.Collection != null)
        {
            dataUpdateRequest.Delta.Add(_jsonSerializationService.Serialize(_chartDeltaEntryFactory.Create(ChartDeltaEntryType.Collection,
                chartJson.Collection)));
        }
        
        if (chartJson.ChartColors != null)
        {
            dataUpdateRequest.Delta.Add(_jsonSerializationService.Serialize(_chartDeltaEntryFactory.Create(ChartDeltaEntryType.ChartColors,
                chartJson.ChartColors)));
        }


        // Every panel gets its own delta entry, so three panels add three entries of type
        // ChartPanel.
        foreach (var panel in chartJson.ChartPanels.NotNull())
        {
            dataUpdateRequest.Delta.Add(_jsonSerializationService.Serialize(_chartDeltaEntryFactory.Create(ChartDeltaEntryType.ChartPanel, panel)));
        }

        if (chartJson.Indicators != null)
        {
            foreach (var indicator in chartJson.Indicators)
            {
                dataUpdateRequest.Delta.Add(_jsonSerializationService.Serialize(_chartDeltaEntryFactory.Create(ChartDeltaEntryType.Indicator, indicator)));
            }
        }

        if (chartJson.Drawings != null)
        {
            foreach (var drawing in chartJson.Drawings)
            {
                // Drawings are sent as DrawingAdded entries, one per drawing, just as if each had
                // been newly added to the chart.
                dataUpdateRequest.Delta.Add(_jsonSerializationService.Serialize(_chartDeltaEntryFactory.Create(ChartDeltaEntryType.DrawingAdded, drawing)));
            }
        }

        if (chartJson.CBots != null)
        {
            foreach (var cBot in chartJson.CBots)
            {
                dataUpdateRequest.Delta.Add(_jsonSerializationService.Serialize(_chartDeltaEntryFactory.Create(ChartDeltaEntryType.CBot, cBot)));
            }
        }
        
        var dataUpdateResult = await _cIdCommunicator.SendRequestAsTask<ProtoUPSv1ChartDataUpdateRes>(dataUpdateRequest, publicCancellationToken);

        
        if (!dataUpdateResult.Succeed)
        {
            throw new InvalidOperationException("Failed to upload chart");
        }
        
        // The response timestamp is in Unix milliseconds and is converted to a DateTime for the
        // result.
        return new ChartUploadResult(UnixTimeFormatHelper.GetDateTimeFromMilliseconds(dataUpdateResult.Response.UtcLastUpdateTimestamp));
    }
}
