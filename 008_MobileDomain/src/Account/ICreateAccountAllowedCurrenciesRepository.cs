/*
 * Holds separate demo and live lists of allowed deposit currencies, refreshes them asynchronously,
 * and reports its readiness through IReadyStatusProviderExtended.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Account
{
    public interface ICreateAccountAllowedCurrenciesRepository : IReadyStatusProviderExtended
    {
        List<string> DemoAllowedDepositCurrencies { get; }

        List<string> LiveAllowedDepositCurrencies { get; }

        Task RefreshCurrencies();
    }
}
