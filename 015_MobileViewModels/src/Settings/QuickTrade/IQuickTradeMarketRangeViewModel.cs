using System;

namespace Mobile.ViewModels.Settings.QuickTrade
{
    public interface IQuickTradeMarketRangeViewModel
    {
        bool IsAvailable { get; }
        decimal MaxValue { get; }
        decimal MinValue { get; }
    }
}
