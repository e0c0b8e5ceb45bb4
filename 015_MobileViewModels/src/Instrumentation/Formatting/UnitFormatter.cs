/*
 * Formats a size's Volume for a symbol through SizeFormatHelper. The short form abbreviates exact
 * thousands and millions, the long form prints the full grouped number, and includePostfix maps to
 * the units flag.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Sizes;
namespace Mobile.ViewModels.Instrumentation.Formatting;

[Export(typeof(IUnitFormatter))]
public class UnitFormatter : IUnitFormatter
{
    public string FormatToShortVolume(Size size, ISymbol symbol, bool includePostfix, bool unitsInTheEnd)
    {
        return SizeFormatHelper.GetShortVolume(size.Volume, symbol, includePostfix, unitsInTheEnd);
    }

    public string FormatToLongVolume(Size size, ISymbol symbol, bool includeUnits)
    {
        return SizeFormatHelper.ConvertToLongVolumeString(size.Volume, symbol, includeUnits);
    }
}
