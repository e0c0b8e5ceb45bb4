/*
 * Navigation parameter carrying a deal and its provider currency info; if either is null, the
 * details page closes itself.
 */
namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails
{
    using Domain.Copy.StrategyProviders.History;
    using Domain.Symbols;

    public class CopyDealDetailsPageViewModelParameter
    {
        public ICopyDeal? CopyDeal { get; init; }
        public IAssetInfo? ProviderCurrencyInfo { get; init; }
    }
}
