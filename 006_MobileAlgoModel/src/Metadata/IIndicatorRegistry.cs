/*
 * Declares a registry exposing an array of indicator metadata.
 */
namespace Mobile.AlgoModel.Metadata;

public interface IIndicatorRegistry
{
    IndicatorMetadata[] IndicatorMetadatas { get; }
}
