using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;

namespace Mobile.Infrastructure.Server.Repositories.Positions.Calculations.ValueSources;

/// <summary>
/// The price a position would close at now (bid for a buy, ask for a sell) and its profit in pips from the
/// entry price; both null while that quote has not come. Invalidated whenever the symbol's quotes change.
/// </summary>
[Export(typeof(IPositionCalculatedValuesValueSource))]
public class PositionCalculatedValuesValueSource : ValueSourcePerDependency<IPositionCalculatedValues>, IPositionCalculatedValuesValueSource, IQuotesChangedListener
{
	private readonly IPipsCalculationService _pipsCalculationService;

	public PositionCalculatedValuesValueSource(IPosition position, IPipsCalculationService pipsCalculationService)
	{
		Position = position;
		_pipsCalculationService = pipsCalculationService;
		Position.Symbol.QuotesChangedEvent.AddListener(this);
	}

	public IPosition Position { get; }

	protected override IPositionCalculatedValues CalculateValue()
	{
		var symbol = Position.Symbol;
		var closePrice = symbol.GetStopLossBasePrice(Position.TradeSide)?.Value;
		if (closePrice == null)
			return new PositionCalculatedValues(null, null);

		var pips = _pipsCalculationService.CalculateProfitInPips(Position.TradeSide, Position.EntryPrice, closePrice.Value, symbol.DigitsInfo.PipSize);
		return new PositionCalculatedValues(closePrice, pips);
	}

	public void OnQuotesChanged(IQuoteChangedFlags quoteChangedFlags)
	{
		Invalidate();
	}

	public override void Dispose()
	{
		Position.Symbol.QuotesChangedEvent.RemoveListener(this);
		base.Dispose();
	}
}
