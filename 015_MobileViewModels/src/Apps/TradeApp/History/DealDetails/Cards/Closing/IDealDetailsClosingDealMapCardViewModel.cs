using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing;

/// <summary>
/// The shareable card of a closing deal: symbol, broker, the deal's results as display strings,
/// a deep link for the QR code, and the deal's chart. The sign flags must agree with the strings.
/// </summary>
public interface IDealDetailsClosingDealMapCardViewModel
{
    /// <summary>
    /// Empty when no link could be built; the card is then shared without a QR code.
    /// </summary>
    string DeeplinkToShare { get; }

    string SymbolName { get; }

    string SymbolDescription { get; }

    TradeSide TradeSide { get; }

    IClosingDealBrokerTitleViewModel BrokerTitleViewModel { get; }

    string Pips { get; }

    bool IsPipsPositive { get; }

    string Fees { get; }

    string FeesCurrency { get; }

    string Volume { get; }

    string VolumeDisplayName { get; }

    string VolumeUnit { get; }

    string NetPnl { get; }

    string NetPnlCurrency { get; }

    bool IsNetPnlPositive { get; }

    string Duration { get; }

    string TradingDirection { get; }

    IClosingDealChartViewModel ChartViewModel { get; }
}
