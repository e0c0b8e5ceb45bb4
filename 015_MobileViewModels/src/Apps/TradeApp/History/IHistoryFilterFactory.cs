/*
 * Hands out history filters: Create gives one, and CreateForTotal gives another, also as
 * IHistoryFilter.
 */
using Core.Container;
using Mobile.Domain.Trade.History;

namespace Mobile.ViewModels.Apps.TradeApp.History
{
    public interface IHistoryFilterFactory
    {
        IHistoryFilter Create();
        IHistoryFilter CreateForTotal();
    }
}
