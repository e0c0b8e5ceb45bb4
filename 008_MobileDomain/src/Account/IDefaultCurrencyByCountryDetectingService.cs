using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories.Countries;

namespace Mobile.Domain.Account;

/// <summary>
/// Picks the default account currency for the user's country.
/// </summary>
public interface IDefaultCurrencyByCountryDetectingService : IReadyStatusProvider
{
    string GetCurrencyForDemo(ICountry country);

    string GetCurrencyForLive(ICountry country);
}
