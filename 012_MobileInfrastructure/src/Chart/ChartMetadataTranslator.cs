using Core.Container;
using Core.Protobuf.DataStore;
using Mobile.Domain.Chart;

namespace Mobile.Infrastructure.Chart;

[Export(InstanceKind.Singleton, typeof(IChartMetadataTranslator))]
public class ChartMetadataTranslator : IChartMetadataTranslator
{
    /// <summary>
    /// The server's last update time (Unix milliseconds) is the chart's revision.
    /// </summary>
    public IChartMetadata Translate(ProtoUPSv1Chart protoChartMetadata)
    {
        return new ChartMetadata(protoChartMetadata.Uuid, protoChartMetadata.Workspace,
            protoChartMetadata.UtcLastUpdateTimestamp, protoChartMetadata.SymbolName, protoChartMetadata.Period);
    }
}
