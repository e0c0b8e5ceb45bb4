using Mobile.Domain.Symbols.Quotes;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Details;

/// <summary>
/// Turns a quote of a symbol into the text of its inverted rate (1 / quote), e.g. the USD/EUR
/// rate for a EUR/USD quote.
/// </summary>
public interface IInvertedRateFormatService
{
	/// <summary>
	/// Null for a quote of zero, which has no inverse.
	/// </summary>
	string? FormatInverted(Quote quote);
}
