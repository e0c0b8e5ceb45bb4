/*
 * Declares a source returning indicator metadata as an array.
 */
namespace Mobile.AlgoModel.Metadata;

public interface IMetadataProvider
{
    IndicatorMetadata[] GetMetadata();
}
