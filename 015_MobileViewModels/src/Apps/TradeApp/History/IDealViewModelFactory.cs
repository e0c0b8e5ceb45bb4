/*
 * Wraps one closing deal in a row view model whose Deal the history comparer sorts on.
 */
using Mobile.Domain.Deals;

namespace Mobile.ViewModels.Apps.TradeApp.History;

public interface IDealViewModelFactory
{
    IDealViewModel Create(IClosingLightDeal deal);
}
