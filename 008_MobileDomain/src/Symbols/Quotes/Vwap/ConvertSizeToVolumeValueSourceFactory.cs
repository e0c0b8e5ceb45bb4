/*
 * Chooses how to get a volume for a position size on a symbol. A LotOrUnit size already holds a
 * volume, so it is wrapped in a constant value source. Any other kind passes its stake and the
 * symbol to the injected factory, which returns a source that converts stakes to volume.
 */
using Core.Container;
using Mobile.Domain.Sizes;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.Quotes.Vwap;

[Export(instanceKind: InstanceKind.Multiple, typeof(IConvertSizeToVolumeValueSourceFactory))]
public class ConvertSizeToVolumeValueSourceFactory : IConvertSizeToVolumeValueSourceFactory
{
    private readonly Func<decimal, ISymbol, IConvertStakesToVolumeValueSource> _convertStakesToVolumeValueSourceFactory;

    public ConvertSizeToVolumeValueSourceFactory(
        Func<decimal, ISymbol, IConvertStakesToVolumeValueSource> convertStakesToVolumeValueSourceFactory)
    {
        _convertStakesToVolumeValueSourceFactory = convertStakesToVolumeValueSourceFactory;
    }

    public IValueSourcePerDependency<decimal?> Create(ISymbol symbolModel, Size size)
    {
        if (size.Kind == DomainSizeKind.LotOrUnit)
        {
            return new ConstantValueSource<decimal?>(size.Volume);
        }

        return _convertStakesToVolumeValueSourceFactory(size.Stake, symbolModel);
    }
}
