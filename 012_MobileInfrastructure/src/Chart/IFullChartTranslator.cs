/*
 * Takes the same ProtoUPSv1Chart input as IChartMetadataTranslator but yields metadata together
 * with JSON.
 */
using Core.Protobuf.DataStore;

namespace Mobile.Infrastructure.Chart
{
    public interface IFullChartTranslator
    {
        IFullChart Translate(ProtoUPSv1Chart protoChart);
    }
}
