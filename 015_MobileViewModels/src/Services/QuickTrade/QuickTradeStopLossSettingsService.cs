/*
 * Adapts the persisted stop loss memento for quick-trade callers. Pips and the trailing flag pass
 * straight through. IsEnabled reads are masked by the quick-trade service's protection permission.
 * The trigger method is exposed as nullable, although the memento always holds a value.
 */
using System;
using Core.Container;
using Mobile.Domain.Trading.Protection;
using Mobile.ViewModels.Persistence.Mementoes;

namespace Mobile.ViewModels.Services.QuickTrade
{
    public interface IQuickTradeStopLossSettingsService : IQuickTradePipsSettingsService
    {
        OrderTriggerMethod? TriggerMethod { get; set; }

        bool IsTrailingStopLoss { get; set; }
    }

    [Export(InstanceKind.Lazy, typeof(IQuickTradeStopLossSettingsService))]
    public class QuickTradeStopLossSettingsService : IQuickTradeStopLossSettingsService
    {
        private readonly IQuickTradeService _quickTradeService;
        private readonly QuickTradeStopLossMemento _quickTradeStopLossMemento;

        public QuickTradeStopLossSettingsService(QuickTradeStopLossMemento quickTradeStopLossMemento, IQuickTradeService quickTradeService)
        {
            _quickTradeStopLossMemento = quickTradeStopLossMemento;
            _quickTradeService = quickTradeService;
        }

        public bool IsEnabled
        {
            // Example: the stored flag is true on an account where protection is not allowed, so
            // this reads false. The stored true is kept for when protection is allowed again.
            get => _quickTradeStopLossMemento.IsEnabled && _quickTradeService.IsQuickTradeProtectionAllowed;
            set => _quickTradeStopLossMemento.IsEnabled = value;
        }

        public decimal Pips
        {
            get => _quickTradeStopLossMemento.Pips;
            set => _quickTradeStopLossMemento.Pips = value;
        }

        public OrderTriggerMethod? TriggerMethod
        {
            get => _quickTradeStopLossMemento.TriggerMethod;
            set
            {
                // A null assignment is ignored and leaves the previous trigger method stored, so
                // the getter never returns null.
                if (value == null)
                    return;

                _quickTradeStopLossMemento.TriggerMethod = value.Value;
            }
        }

        public bool IsTrailingStopLoss
        {
            get => _quickTradeStopLossMemento.IsTrailingStopLoss;
            set => _quickTradeStopLossMemento.IsTrailingStopLoss = value;
        }
    }
}
