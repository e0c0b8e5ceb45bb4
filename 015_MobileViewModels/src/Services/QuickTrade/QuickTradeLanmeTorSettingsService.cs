/*
 * Exposes the persisted enable flag and pip value of the LanmeTor quick-trade setting, both stored
 * in a memento. Reads of IsEnabled also require the quick-trade service to allow protection, so
 * the getter can return false while the stored flag stays true. Writes go to the memento
 * unchanged.
 */
using System;
using Core.Container;
using Mobile.ViewModels.Persistence.Mementoes;

namespace Mobile.ViewModels.Services.QuickTrade
{
    public interface IQuickTradeLanmeTorSettingsService : IQuickTradePipsSettingsService
    {
    }

    [Export(InstanceKind.Lazy, typeof(IQuickTradeLanmeTorSettingsService))]
    public class QuickTradeLanmeTorSettingsService : IQuickTradeLanmeTorSettingsService
    {
        private readonly IQuickTradeService _quickTradeService;
        private readonly QuickTradeLanmeTorMemento _quickTradeLanmeTorMemento;

        public QuickTradeLanmeTorSettingsService(QuickTradeLanmeTorMemento quickTradeLanmeTorMemento, IQuickTradeService quickTradeService)
        {
            _quickTradeService = quickTradeService;
            _quickTradeLanmeTorMemento = quickTradeLanmeTorMemento;
        }

        public bool IsEnabled
        {
            // Example: the stored flag is true but protection is disallowed, so the getter gives
            // false. Once protection is allowed again, the stored true shows through with no
            // write.
            get => _quickTradeLanmeTorMemento.IsEnabled && _quickTradeService.IsQuickTradeProtectionAllowed;
            set => _quickTradeLanmeTorMemento.IsEnabled = value;
        }

        public decimal Pips
        {
            get => _quickTradeLanmeTorMemento.Pips;
            set => _quickTradeLanmeTorMemento.Pips = value;
        }
    }
}
