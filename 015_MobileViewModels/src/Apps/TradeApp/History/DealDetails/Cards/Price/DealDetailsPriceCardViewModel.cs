using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Tools.Cancellation;
using Mobile.Domain.Deals;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.DealDetails.Price;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Price;

/// <summary>
/// The prices of a closing deal: the position's entry price and the price the deal closed it at,
/// in the symbol's digits. The deal carries no spot or opposite prices, so those stay hidden.
/// </summary>
public sealed class DealDetailsPriceCardViewModel : ViewModel, IDealDetailsPriceCardViewModel
{
    public DealDetailsPriceCardViewModel(IClosingLightDeal deal, IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        EntryPrice = Format(deal, deal.EntryPrice);
        ClosingPrice = Format(deal, deal.ExecutionPrice);
        // The entry price leads nowhere here, so a tap on it runs nothing.
        EntryPriceClickCommand = mobileRelayCommandFactory.Create(() => { }, () => false, true);
    }

    public string EntryPrice { get; }

    public string EntryPriceSource => string.Empty;

    public string OppositeEntryPrice => string.Empty;

    public string OpeningPrice => string.Empty;

    public string? ClosingPrice { get; }

    public string? ClosingPriceSource => string.Empty;

    public string OppositeClosingPrice => string.Empty;

    public string SpotPrice => string.Empty;

    public bool IsSpotPriceVisible => false;

    public bool IsOpeningPriceVisible => false;

    public bool IsClosingPriceVisible => true;

    public bool IsEntryPriceVisible => true;

    public IMobileCommand EntryPriceClickCommand { get; }

    /// <summary>
    /// Every price comes with the deal, so there is nothing to load.
    /// </summary>
    public Task Initialize(IPublicCancellationToken token) => Task.CompletedTask;

    private static string Format(IClosingLightDeal deal, decimal? price) =>
        price.HasValue && deal.Symbol != null ? price.Value.ToQuote(deal.Symbol.DigitsInfo).GetFormattedPrice() : "–";

    public override void Dispose()
    {
        EntryPriceClickCommand.Dispose();
        base.Dispose();
    }
}
