using Core.Container;
using Core.Tools.Guid;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.JsonSerialization;

namespace Mobile.Infrastructure.Chart;

/// <summary>
/// A deep copy of a chart (through its JSON form) under a new chart uuid.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IChartJsonCloneService))]
public class ChartJsonCloneService : IChartJsonCloneService
{
    private readonly IGuidService _guidService;
    private readonly IJsonSerializationService _jsonSerializationService;

    public ChartJsonCloneService(IJsonSerializationService jsonSerializationService, IGuidService guidService)
    {
        _jsonSerializationService = jsonSerializationService;
        _guidService = guidService;
    }

    public (ChartJson clonedChartJson, string chartUuid) Clone(ChartJson chartJson)
    {
        var clone = _jsonSerializationService.Deserialize<ChartJson>(_jsonSerializationService.Serialize(chartJson));
        return (clone, _guidService.CreateNewGuidString());
    }
}
