/*
 * Supplies a default pips value for a symbol context, and one for modifying from an optional
 * position context value.
 */
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Services;

public interface IPipsDefaultValueService
{
    decimal GetDefaultValue(ISymbolContext symbolContext);

    decimal GetDefaultValueForModify(decimal? positionContextValue);
}
