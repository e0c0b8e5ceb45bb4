using Core.Binding.Core;
using Mobile.Domain.Trading.Protection;
using Mobile.ViewModels.Controls.ListOption;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.Protections;

/// <summary>
/// The trigger method chosen for a stop loss, and the command that opens the choice.
/// </summary>
public interface ISelectedTriggerMethodProvider
{
    IListOptionViewModelWithValue<OrderTriggerMethod> SelectedTriggerMethod { get; }

    IMobileCommand SelectTriggerMethodCommand { get; }
}
