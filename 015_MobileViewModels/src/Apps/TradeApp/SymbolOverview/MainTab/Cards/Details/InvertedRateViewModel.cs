/*
 * Exposes a symbol's inverted bid and ask rates as formatted strings, together with their trend
 * directions. Each of the four values comes from a value source built on the same symbol and
 * wrapped into a thread-safe view model. Dispose releases all four before the base class.
 */
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Symbols.Info;
using Mobile.ViewModels.ValueSources;
using Mobile.ViewModels.ValueSources.Threading;
using Core.Container;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Details;

/// <summary>Represent the inverted rate of a symbol.</summary>
[Export(InstanceKind.InstancePerDependency, typeof(IInvertedRateViewModel))]
public class InvertedRateViewModel : ViewModel, IInvertedRateViewModel {
	public InvertedRateViewModel(
		ISymbol symbolModel,
		IInvertedRateFormatService invertedRateFormatService) {
		// Bid and Ask differ only in the quote type, and both use the format service to produce
		// their strings.
		Bid = new InvertedRateValueSource(symbolModel, Mobile.Domain.Symbols.QuoteType.Bid, invertedRateFormatService).ToThreadSafeViewModel();
		Ask = new InvertedRateValueSource(symbolModel, Mobile.Domain.Symbols.QuoteType.Ask, invertedRateFormatService).ToThreadSafeViewModel();
		// Trend sources take no format service because they yield a TrendDirection, not text.
		BidTrendDirection = new InvertedTrendDirectionValueSource(symbolModel, Mobile.Domain.Symbols.QuoteType.Bid).ToThreadSafeViewModel();
		AskTrendDirection = new InvertedTrendDirectionValueSource(symbolModel, Mobile.Domain.Symbols.QuoteType.Ask).ToThreadSafeViewModel();
	}

	/// <inheritdoc/>
	public IValueSourceViewModel<string> Bid { get; }

	/// <inheritdoc/>
	public IValueSourceViewModel<string> Ask { get; }

	/// <inheritdoc/>
	public IValueSourceViewModel<Mobile.Domain.Symbols.Trend.TrendDirection> BidTrendDirection { get; }

	/// <inheritdoc/>
	public IValueSourceViewModel<Mobile.Domain.Symbols.Trend.TrendDirection> AskTrendDirection { get; }

	/// <inheritdoc/>
	public override void Dispose() {
		// All four view models are created in the constructor and owned here.
		Bid.Dispose();
		Ask.Dispose();
		BidTrendDirection.Dispose();
		AskTrendDirection.Dispose();

		base.Dispose();
	}
}
