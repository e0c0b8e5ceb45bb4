/*
 * Holds central quick-trade state: an enabled flag and a mode persisted in a lazily created
 * memento, plus two permissions derived live from the current trading account info and the build
 * configuration. The constructor registers the service as a listener on the account info's updated
 * event. Each update re-raises the allowed, enabled and protection-allowed events, because all
 * three getters depend on account data. Setters write through to the memento and raise their own
 * events, and Dispose removes the listener.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Listeners;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Services.QuickTrade
{
    public interface IQuickTradeService : IDisposable
    {
        bool IsQuickTradeEnabled { get; set; }

        bool IsQuickTradeModeAllowed { get; }

        bool IsQuickTradeProtectionAllowed { get; }

        QuickTradeMode Mode { get; set; }

        event Action IsQuickTradeModeEnabledChanged;

        event Action IsQuickTradeModeAllowedChanged;

        event Action IsQuickTradeProtectionAllowedChanged;

        event Action ModeChanged;
    }

    [Export(InstanceKind.Lazy, typeof(IQuickTradeService))]
    public class QuickTradeService : IQuickTradeService, IUpdatedEventListener
    {
        private readonly IBuildConfiguration _buildConfiguration;
        /// <summary>
        /// Lazy, so the memento is not created until a property first reads or writes it.
        /// </summary>
        private readonly Lazy<QuickTradeServiceMemento> _quickTradeServiceMementoLazy;
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

        public QuickTradeService(Lazy<QuickTradeServiceMemento> quickTradeServiceMementoLazy,
            ITradingAccountInfoRepository tradingAccountInfoRepository, IBuildConfiguration buildConfiguration)
        {
            _quickTradeServiceMementoLazy = quickTradeServiceMementoLazy;
            _tradingAccountInfoRepository = tradingAccountInfoRepository;
            _buildConfiguration = buildConfiguration;

            // The registration stays in place until Dispose removes it.
            _tradingAccountInfoRepository.TradingAccountInfo.UpdatedEvent.AddListener(this, true);
        }
        public event Action? IsQuickTradeModeEnabledChanged;

        public event Action? IsQuickTradeModeAllowedChanged;

        public event Action? IsQuickTradeProtectionAllowedChanged;

        public event Action? ModeChanged;

        public bool IsQuickTradeEnabled
        {
            // The stored flag is masked by IsQuickTradeModeAllowed. A limited-risk account reads
            // false while the memento keeps its value, and the stored value shows again once the
            // account is no longer limited risk.
            get => _quickTradeServiceMementoLazy.Value.QuickTradeModeEnabled && IsQuickTradeModeAllowed;
            set
            {
                // Enabling on a limited-risk account throws. Disabling never throws, so the stored
                // flag can be cleared in any account state.
                if (!IsQuickTradeModeAllowed && value)
                    throw new InvalidOperationException();

                _quickTradeServiceMementoLazy.Value.QuickTradeModeEnabled = value;
                // Raised on every set, even when the value did not change.
                IsQuickTradeModeEnabledChanged.Raise();
            }
        }

        public bool IsQuickTradeModeAllowed => !_tradingAccountInfoRepository.TradingAccountInfo.IsLimitedRisk;

        /// <summary>
        /// Protection is blocked only for Elronex broker builds on dealing desk accounts.
        /// </summary>
        public bool IsQuickTradeProtectionAllowed =>
            !_buildConfiguration.IsElronexBroker || !_tradingAccountInfoRepository.TradingAccountInfo.IsDealingDesk;

        public QuickTradeMode Mode
        {
            get => _quickTradeServiceMementoLazy.Value.Mode;
            set
            {
                _quickTradeServiceMementoLazy.Value.Mode = value;
                ModeChanged.Raise();
            }
        }

        /// <summary>
        /// All three events fire without checking whether any value actually changed, so
        /// subscribers must re-read the properties.
        /// </summary>
        public void OnUpdated()
        {
            IsQuickTradeModeAllowedChanged.Raise();
            IsQuickTradeModeEnabledChanged.Raise();
            IsQuickTradeProtectionAllowedChanged.Raise();
        }

        public void Dispose()
        {
            _tradingAccountInfoRepository.TradingAccountInfo.UpdatedEvent.RemoveListener(this);
        }
    }

    public class QuickTradeServiceMemento : IRootMemento
    {
	    public QuickTradeMode Mode { get; set; }

	    /// <summary>
	    /// A new memento starts with quick trade enabled and Mode at the enum's default value.
	    /// </summary>
	    public bool QuickTradeModeEnabled { get; set; } = true;
    }

    public class QuickTradeServiceMementoMap : Core.Mapper.Configuration.ClassMap<QuickTradeServiceMemento>
    {
        public QuickTradeServiceMementoMap()
        {
            Map(
                nameof(QuickTradeServiceMemento.QuickTradeModeEnabled),
                t => t.QuickTradeModeEnabled,
                (memento, newValue) => memento.QuickTradeModeEnabled = newValue);

            MapIntEnum(
                nameof(QuickTradeServiceMemento.Mode),
                t => t.Mode,
                (memento, newValue) => memento.Mode = newValue);
        }
    }
}
