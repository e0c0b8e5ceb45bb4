/*
 * A market range editor for quick trade that also exposes whether it is available and its maximum
 * and minimum values.
 */
using System;
using Mobile.ViewModels.Controls.Base.MarketRange;

namespace Mobile.ViewModels.Settings.QuickTrade
{
    public interface IQuickTradeMarketRangeViewModel : IMarketRangeViewModel
    {
        bool IsAvailable { get; }
        decimal MaxValue { get; }
        decimal MinValue { get; }
    }
}
