/*
 * Turns a deal into the amounts bought and sold: the filled volume on the traded side, price times
 * volume on the other, with the assets ordered so base1 is the asset bought.
 */
using Core.Container;
using Mobile.Domain.Deals;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.TradeWatch.Deals;

[Export(typeof(IBuySellVolumesCalculator))]
public class BuySellVolumesCalculator : IBuySellVolumesCalculator
{
	public BuySellVolumes Calculate(IDeal deal)
	{
		var symbol = deal.Symbol;
		decimal? executionPrice = deal.ExecutionPrice?.Value;
		var filledVolume = deal.FilledVolume;
		decimal amountBuy = 0m;
		decimal amountSell = 0m;
		IAsset? base1;
		IAsset? quote;
		if (deal.TradeSide == TradeSide.Buy)
		{
			amountBuy = filledVolume;
			// With no execution price the other amount stays 0; a buy of 2 at 1.5 gives 2 bought
			// and 3 sold.
			if (executionPrice.HasValue)
			{
				amountSell = executionPrice.Value * filledVolume;
			}
			base1 = symbol.BaseAsset;
			quote = symbol.QuoteAsset;
		}
		else
		{
			amountSell = filledVolume;
			if (executionPrice.HasValue)
			{
				amountBuy = executionPrice.Value * filledVolume;
			}
			quote = symbol.BaseAsset;
			base1 = symbol.QuoteAsset;
		}
		return new BuySellVolumes(amountBuy, amountSell, base1, quote);
	}
}
