using System.Collections.Generic;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade;
using Mobile.Domain.Trading.Protection;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

/// <summary>
/// The entry price field of a pending order ticket: the price, its distance from the current
/// quote and, for stop orders, the side of the quote that triggers the order.
/// </summary>
public interface IEntryPriceViewModel : IViewModelWithValidation
{
    decimal? Price { get; set; }

    PendingOrderType PendingOrderType { get; }

    decimal? DefaultPrice { get; }

    decimal PipSize { get; }

    IThreadSafeValueSourceViewModel<DigitsInfo> DigitsInfoViewModel { get; }

    IThreadSafeValueSourceViewModel<decimal?> Distance { get; }

    bool HasTriggerSide { get; }

    IEnumerable<IListOptionViewModelWithValue<OrderTriggerMethod>> TriggerMethods { get; }

    IListOptionViewModelWithValue<OrderTriggerMethod> SelectedTriggerMethod { get; set; }
}
