/*
 * Chooses the entry-price check for a spot order by trade command: sell and sell-stop kinds are
 * checked against the bid, and buy and buy-stop kinds against the ask.
 */
using Mobile.Domain.Legacy;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.ViewModels.Validation;

public static partial class TradeOperationHelper
{
  public static bool IsEntryPriceValidForSpot(
    TradeCommand tradeCommandType,
    Quote? bid,
    Quote? ask,
    decimal entryPrice)
  {
    // Stop-limit commands share the stop checks; balance, credit and any other command always
    // pass.
    return tradeCommandType switch
    {
      TradeCommand.TCSell => IsSellLimitOrderEntryPriceValid(bid, entryPrice),
      TradeCommand.TCBuy => IsBuyLimitOrderEntryPriceValid(ask, entryPrice),
      TradeCommand.TCBuyStop or TradeCommand.TCBuyStopLimit => IsBuyStopOrderEntryPriceValid(ask, entryPrice),
      TradeCommand.TCSellStop or TradeCommand.TCSellStopLimit => IsSellStopOrderEntryPriceValid(bid, entryPrice),
      TradeCommand.TCBalance or TradeCommand.TCCredit => true,
      _ => true,
    };
  }
}
