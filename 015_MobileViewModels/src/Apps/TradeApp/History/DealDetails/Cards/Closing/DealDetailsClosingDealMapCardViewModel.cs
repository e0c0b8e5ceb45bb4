/*
 * Turns one closing deal into display strings and flags in a single constructor pass, and builds
 * nothing later. It reads the deposit asset for the currency name and digits and the logged-in
 * user for the share link. The chart view model comes from the injected factory, and this card
 * disposes it together with the broker logo.
 */
using System.Globalization;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Connection;
using Mobile.Domain.Deals;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Deeplink;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing;

/// <summary>
/// The closed deal's map card: the position's side (the opposite of the closing deal's), its net
/// result and fees in the deposit currency, the pips from entry to exit in the position's favour,
/// how long it was open, its volume, the broker and the chart. The QR code's link is the deal's page
/// with the sharing user as inviter; without the user's nickname there is no inviter, so no link.
/// </summary>
[Export(InstanceKind.Transient, typeof(IDealDetailsClosingDealMapCardViewModel))]
public sealed class DealDetailsClosingDealMapCardViewModel : ViewModel, IDealDetailsClosingDealMapCardViewModel
{
    /// <summary>
    /// The deal's path in the share link, e.g. id 42 gives "deal/42".
    /// </summary>
    public const string DealLinkPrefix = "deal/";

    public DealDetailsClosingDealMapCardViewModel(IClosingLightDeal deal, IDepositAssetProvider depositAssetProvider,
                                                  ITradeSideLocalizationService tradeSideLocalizationService, IDealSizeFormatService dealSizeFormatService,
                                                  IBrokerSpecificStringsProvider brokerSpecificStringsProvider, ICIdLoggedInUserService loggedInUserService,
                                                  IShareDeeplinkCreator shareDeeplinkCreator, IQrLinkWrapper qrLinkWrapper,
                                                  IClosingDealBrokerTitleViewModel brokerTitleViewModel, Func<IClosingLightDeal, IClosingDealChartViewModel> chartViewModelFactory)
    {
        var depositAsset = depositAssetProvider.DepositAsset;
        // Amounts use the deposit asset's digit count, or 2 without an asset; digits 3 give the
        // format "N3".
        var amountFormat = "N" + (depositAsset?.Info.Digits ?? 2);
        // A missing symbol shows a dash as its name and an empty description.
        SymbolName = deal.Symbol?.Name ?? "–";
        SymbolDescription = deal.Symbol?.Description ?? string.Empty;
        TradeSide = deal.TradeSide.Invert();
        TradingDirection = tradeSideLocalizationService.ToLocalizedString(TradeSide);
        BrokerTitleViewModel = brokerTitleViewModel;

        // Pips are (exit − entry) / pip size, and the sign flips for a Sell position. For a Buy,
        // entry 1.1000, exit 1.1025 and pip size 0.0001 give 25.0; the same prices for a Sell give
        // −25.0. A missing price or symbol gives 0.
        var pips = deal.EntryPrice is { } entry && deal.ExecutionPrice is { } exit && deal.Symbol != null
            ? (exit - entry) / deal.Symbol.DigitsInfo.PipSize * (TradeSide == TradeSide.Buy ? 1 : -1)
            : 0m;
        Pips = pips.ToString("0.0", CultureInfo.CurrentCulture);
        // Zero pips, and below a zero net result, count as positive.
        IsPipsPositive = pips >= 0m;

        NetPnl = deal.NetProfit.ToString(amountFormat, CultureInfo.CurrentCulture);
        IsNetPnlPositive = deal.NetProfit >= 0m;
        // Total commission (0 when there are no commissions), swap and conversion fee are added
        // with the signs they are stored with.
        Fees = ((deal.Commissions?.TotalCommission ?? 0m) + deal.Swap + deal.PnlConversionFee).ToString(amountFormat, CultureInfo.CurrentCulture);
        NetPnlCurrency = FeesCurrency = depositAsset?.Name ?? string.Empty;

        // Number and unit are formatted apart, so the view can style them separately.
        Volume = dealSizeFormatService.FormatSizeWithoutUnit(deal.ClosedSize, deal.Symbol);
        VolumeUnit = dealSizeFormatService.FormatSizeUnit(deal.ClosedSize, deal.Symbol);
        VolumeDisplayName = brokerSpecificStringsProvider.Volume;
        // Measured from the position's opening to the closing execution: 26 h 40 min shows as "1d
        // 2h", 59 s as "0m 59s".
        Duration = FormatDuration(deal.ExecutionTimeUtc - deal.PositionOpenTime);

        // The "== true" test also covers a null user; without a nickname the link is empty rather
        // than missing its inviter.
        DeeplinkToShare = loggedInUserService.LoggedInUser?.Nickname.HasChars() == true
            ? qrLinkWrapper.WrapLinkWithQrParameter(shareDeeplinkCreator.CreateAbsoluteWithInviter(DealLinkPrefix + deal.Id))
            : string.Empty;
        // Built eagerly, so creating the card already starts the chart's bar request.
        ChartViewModel = chartViewModelFactory(deal);
    }

    public string DeeplinkToShare { get; }

    public string SymbolName { get; }

    public string SymbolDescription { get; }

    public TradeSide TradeSide { get; }

    public IClosingDealBrokerTitleViewModel BrokerTitleViewModel { get; }

    public string Pips { get; }

    public bool IsPipsPositive { get; }

    public string Fees { get; }

    public string FeesCurrency { get; }

    public string Volume { get; }

    public string VolumeDisplayName { get; }

    public string VolumeUnit { get; }

    public string NetPnl { get; }

    public string NetPnlCurrency { get; }

    public bool IsNetPnlPositive { get; }

    public string Duration { get; }

    public string TradingDirection { get; }

    public IClosingDealChartViewModel ChartViewModel { get; }

    /// <summary>
    /// The two largest units, as "2d 3h", "1h 05m" or "4m 10s".
    /// </summary>
    private static string FormatDuration(TimeSpan duration) =>
        duration.TotalDays >= 1 ? $"{(int)duration.TotalDays}d {duration.Hours}h"
        : duration.TotalHours >= 1 ? $"{(int)duration.TotalHours}h {duration.Minutes:00}m"
        : $"{duration.Minutes}m {duration.Seconds:00}s";

    public override void Dispose()
    {
        (ChartViewModel as IDisposable)?.Dispose();
        BrokerTitleViewModel.BrokerLogoViewModel.Dispose();
        base.Dispose();
    }
}
