/*
 * Tells whether an inverted rate is available for a symbol.
 */
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Services
{
    public interface IInvertedRateAvailabilityService
    {
        bool IsInvertedRateAvailable(ISymbol symbol);
    }
}
