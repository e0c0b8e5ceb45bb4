/*
 * Symbol-bound stop loss that combines the stop-loss, symbol-protection and trigger-method
 * provider contracts, and adds guaranteed stop loss, an entry-price trigger method and thread-safe
 * state sources for the stop loss and its guaranteed form.
 */
using Core.Binding.Core;
using Mobile.Domain.Protection.StopLoss;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Protection;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.Protections;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.Controls.Protection.StopLoss;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.Base.StopLoss;

public interface ISymbolStopLossViewModel :
    IStopLossViewModel, ISymbolProtectionViewModel, ISelectedTriggerMethodProvider, IPipsValueProvider
{
    ISymbol Symbol { get; }
    /// <summary>
    /// This is nullable, so the entry price may have no trigger method set.
    /// </summary>
    OrderTriggerMethod? EntryPriceTriggerMethod { get; set; }
    bool IsGuaranteedStopLoss { get; set; }
    bool IsOrderTriggerMethodEnabled { get; }
    IThreadSafeValueSourceViewModel<StopLossState> StopLossStateViewModel { get; }
    IThreadSafeValueSourceViewModel<GuaranteedStopLossState> GuaranteedStopLossStateViewModel { get; }
    /// <summary>
    /// The new modifier hides IStopLossViewModel's members of the same names; one public property
    /// or command in an implementation satisfies both declarations.
    /// </summary>
    new IListOptionViewModelWithValue<OrderTriggerMethod> SelectedTriggerMethod { get; set; }
    new IMobileCommand SelectTriggerMethodCommand { get; }
}
