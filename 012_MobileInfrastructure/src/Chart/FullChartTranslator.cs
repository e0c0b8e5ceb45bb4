/*
 * Turns a protobuf chart into a FullChart. The metadata comes from the injected metadata
 * translator, and the chart's Data string is carried over unchanged as the JSON.
 */
using Core.Container;
using Core.Protobuf.DataStore;
using Mobile.Domain.Chart;

namespace Mobile.Infrastructure.Chart;

[Export(InstanceKind.Singleton, typeof(IFullChartTranslator))]
public class FullChartTranslator : IFullChartTranslator
{
    private readonly IChartMetadataTranslator _chartMetadataTranslator;

    public FullChartTranslator(IChartMetadataTranslator chartMetadataTranslator)
    {
        _chartMetadataTranslator = chartMetadataTranslator;
    }

    public IFullChart Translate(ProtoUPSv1Chart protoChart)
    {
        return new FullChart(_chartMetadataTranslator.Translate(protoChart), protoChart.Data);
    }
}
