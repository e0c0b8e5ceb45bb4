/*
 * Builds the fees view model of the start copying page from a strategy provider and three value
 * sources: minimum investment in the current account's currency, deposit asset name and deposit
 * asset digits.
 */
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.ValueSources;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;

/// <summary>
/// Factory for creation of <see cref="StartCopyingFeesViewModel"/>
/// </summary>
public interface IStartCopyingFeesViewModelFactory
{
    IStartCopyingFeesViewModel Create(
        IStrategyProvider strategyProvider,
        IMinInvestmentInCurrentTraderAccountCurrencyValueSource minInvestmentInCurrentTraderAccountCurrencyValueSource,
        IDepositAssetNameValueSource depositAssetNameValueSource,
        IDepositAssetDigitsEagerValueSource depositAssetDigitsEagerValueSource);
}
