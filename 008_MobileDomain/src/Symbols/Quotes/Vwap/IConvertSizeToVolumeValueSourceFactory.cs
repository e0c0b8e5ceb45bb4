/*
 * Creates a value source that converts a Size to an optional volume for a symbol.
 */
using Mobile.Domain.Sizes;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.Quotes.Vwap
{
    public interface IConvertSizeToVolumeValueSourceFactory
    {
        IValueSourcePerDependency<decimal?> Create(ISymbol symbolModel, Size size);
    }
}
