/*
 * The live-account form of default currency detection; it adds no members.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Account
{
    public interface IDefaultCurrencyDetectingServiceForLiveAccount : IReadyStatusProviderExtended, IDefaultCurrencyDetectingService
    {
    }
}
