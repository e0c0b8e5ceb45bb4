/*
 * Creates the value source for a provider's minimum investment in the current trader account
 * currency, given the provider and a selected-account provider.
 */
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;

namespace Mobile.Domain.Copy.StrategyProviders.ValueSources;

public interface IMinInvestmentInCurrentTraderAccountCurrencyValueSourceFactory
{
    IMinInvestmentInCurrentTraderAccountCurrencyValueSource Create(IStrategyProvider strategyProvider, ISelectedAccountProvider tradingAccountProvider);
}
