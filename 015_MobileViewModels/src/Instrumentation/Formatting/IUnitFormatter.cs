/*
 * Formats a Size for an ISymbol as short or long volume text, with flags that control the postfix,
 * unit placement and units.
 */
using System;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Instrumentation.Formatting
{
    public interface IUnitFormatter
    {
        String FormatToShortVolume(Size size, ISymbol symbol, Boolean includePostfix, Boolean unitsInTheEnd);
        String FormatToLongVolume(Size size, ISymbol symbol, Boolean includeUnits);
    }
}
