/*
 * Bindable surface of the stop-loss editor for an existing position. It adds guaranteed and
 * trailing flags, thread-safe state sources and trigger-method selection to the shared protection
 * contracts.
 */
using Core.Binding.Core;
using Mobile.Domain.Trading.Protection;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.Controls.Protection.StopLoss;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Controls.Protections
{
    public interface IModifyPositionStopLossViewModel : IModifyPositionProtectionViewModel, IProtectionViewModel
    {
        bool IsGuaranteedStopLoss { get; set; }
        bool IsTrailingStopLoss { get; set; }
        bool IsOrderTriggerMethodEnabled { get; }
        /// <summary>
        /// A namespace-qualified name selects the domain StopLossState type.
        /// </summary>
        IThreadSafeValueSourceViewModel<Domain.Protection.StopLoss.StopLossState> StopLossStateViewModel { get; }
        IThreadSafeValueSourceViewModel<GuaranteedStopLossState> GuaranteedStopLossStateViewModel { get; }
        /// <summary>
        /// TriggerMethods holds the options. Because this property is settable, the chosen option
        /// is written back through it.
        /// </summary>
        IListOptionViewModelWithValue<OrderTriggerMethod> SelectedTriggerMethod { get; set; }
        IEnumerable<IListOptionViewModelWithValue<OrderTriggerMethod>> TriggerMethods { get; } 
        IMobileCommand SelectTriggerMethodCommand { get; }
    }
}
