/*
 * Stop-loss input built on the shared protection model, adding a trailing flag and a choice of
 * trigger method.
 */
using Core.Binding.Core;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Protection;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.Base.StopLoss;

public interface IStopLossViewModel : IProtectionViewModel
{
    public bool IsTrailingStopLoss { get; set; }

    public IListOptionViewModelWithValue<OrderTriggerMethod> SelectedTriggerMethod { get; set; }

    /// <summary>
    /// Options offered for SelectedTriggerMethod; each pairs a title with an OrderTriggerMethod
    /// value.
    /// </summary>
    public IEnumerable<IListOptionViewModelWithValue<OrderTriggerMethod>> TriggerMethods { get; }

    public IMobileCommand SelectTriggerMethodCommand { get; }
}
