/*
 * Returns a detected default currency as a string, and also acts as a readiness provider.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Account
{
    public interface IDefaultCurrencyDetectingService : IReadyStatusProviderExtended
    {
        string DetectDefaultCurrency();
    }
}
