/*
 * Builds the row view model for one historical copy deal; the caller passes the provider's
 * currency info along with the deal.
 */
namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory
{
    using Core.Container;
    using Domain.Copy.StrategyProviders.History;
    using Domain.Symbols;
    using Instrumentation.Formatting;
    using Mobile.ViewModels.Commands.Navigation;
    using Mobile.ViewModels.ValueSources;

    public interface ICopyDealViewModelFactory
    {
        ICopyDealViewModel Create(ICopyDeal historicalTrade, IAssetInfo providerCurrencyInfo);
    }
}
