/*
 * Formats trade sizes as text, from either a raw decimal volume or a Size, against a symbol. Flags
 * set the volume postfix and where the units go.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Sizes;

namespace Mobile.ViewModels.Instrumentation.Formatting;

public interface ISizeFormatter
{
    string Format(decimal volume, ISymbol symbol, bool includeVolumePostfix, bool unitsInTheEnd);
    string Format(decimal volume, ISymbol symbol, bool includeVolumePostfix = true);
    string Format(Size size, ISymbol symbol);
    string FormatWithLongVolume(Size size, ISymbol symbolModel);
    string FormatWithLongVolumeWithoutPostfix(Size size, ISymbol symbolModel);
}
