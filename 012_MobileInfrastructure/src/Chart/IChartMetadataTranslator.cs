/*
 * Declares mapping of a ProtoUPSv1Chart message to IChartMetadata.
 */
using Mobile.Domain.Chart;
using Core.Protobuf.DataStore;

namespace Mobile.Infrastructure.Chart
{
    public interface IChartMetadataTranslator
    {
        IChartMetadata Translate(ProtoUPSv1Chart protoChartMetadata);
    }
}
