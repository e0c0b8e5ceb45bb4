using Mobile.Domain.Symbols.Quotes;

namespace Mobile.ViewModels.Validation;

public static partial class TradeOperationHelper
{
  // A limit order waits for a better price and a stop order for a worse one, so each entry price
  // must lie on its own side of the quote it triggers against. While that quote is not known yet
  // the price cannot be judged here and passes.

  public static bool IsSellLimitOrderEntryPriceValid(Quote? bid, decimal entryPrice)
  {
    return bid == null || entryPrice > bid.Value.Value;
  }

  public static bool IsBuyLimitOrderEntryPriceValid(Quote? ask, decimal entryPrice)
  {
    return ask == null || entryPrice < ask.Value.Value;
  }

  public static bool IsBuyStopOrderEntryPriceValid(Quote? ask, decimal entryPrice)
  {
    return ask == null || entryPrice > ask.Value.Value;
  }

  public static bool IsSellStopOrderEntryPriceValid(Quote? bid, decimal entryPrice)
  {
    return bid == null || entryPrice < bid.Value.Value;
  }
}
