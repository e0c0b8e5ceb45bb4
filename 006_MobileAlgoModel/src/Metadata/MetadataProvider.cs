/*
 * Serves the static StaticIndicatorMetadata array, and every call returns the same array instance.
 */
using Core.Container;

namespace Mobile.AlgoModel.Metadata;

[Export(default(InstanceKind), typeof(IMetadataProvider))]
public class MetadataProvider : IMetadataProvider
{
    private readonly IndicatorMetadata[] _metadatas;

    public MetadataProvider()
    {
        _metadatas = StaticIndicatorMetadata.Metadatas;
    }
    
    public IndicatorMetadata[] GetMetadata()
    {
        return _metadatas;
    }
}
