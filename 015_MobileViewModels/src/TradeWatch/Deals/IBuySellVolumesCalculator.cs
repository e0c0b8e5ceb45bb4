/*
 * Computes the buy and sell volumes of one deal as a BuySellVolumes value.
 */
using Core.Container;
using Mobile.Domain.Deals;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.TradeWatch.Deals;

public interface IBuySellVolumesCalculator
{
	BuySellVolumes Calculate(IDeal deal);
}
