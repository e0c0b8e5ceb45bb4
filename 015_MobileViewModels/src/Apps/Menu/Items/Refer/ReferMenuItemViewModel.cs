/*
 * Menu item whose visibility, title and destination all depend on a refer menu type supplied by
 * its own value source. None hides it, SimpleShare shows a share screen, and ReferralProgram shows
 * the partner center only while online on an MT5 account. Two calculated fields hold visibility
 * and title. Invalidation of the refer type refreshes both fields, connection status and trading
 * account updates refresh only visibility, and culture changes refresh only the title. The item
 * owns its value source: on Dispose it unsubscribes from all sources and then disposes that value
 * source.
 */
using System;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.LocalizedStrings;
using Mobile.Domain.Account;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.ActionBar;
using Mobile.ViewModels.PartnerProgram.PartnerCenter.ReferTab;
using Mobile.ViewModels.PartnerProgram.SimpleShare;
using Mobile.ViewModels.Services.Navigation;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.Menu.Items.Refer
{
    [Export(InstanceKind.Regular, typeof(IReferMenuItemViewModel))]
    public sealed class ReferMenuItemViewModel : MenuItemViewModelBase, IReferMenuItemViewModel
    {
        private readonly IConnectionStatusTypeValueSource _connectionStatusTypeValueSource;
        private readonly ICalculatedField<bool> _isVisibleField;
        private readonly INavigationService _navigationService;
        private readonly IReferMenuTypeValueSource _referMenuTypeValueSource;
        private readonly ICalculatedField<string> _titleField;
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

        public ReferMenuItemViewModel(
            IConnectionStatusTypeValueSource connectionStatusTypeValueSource,
            Func<IReferMenuTypeValueSource> referMenuTypeValueSourceFactory,
            IMobileRelayCommandFactory commandFactory,
            INavigationService navigationService,
            ICurrentCultureService currentCultureService,
            ITradingAccountInfoRepository tradingAccountInfoRepository)
            : base(currentCultureService)
        {
            ThreadAssert.IsMain();

            // Created through the factory and owned by this item; Dispose disposes it.
            _referMenuTypeValueSource = referMenuTypeValueSourceFactory();
            _connectionStatusTypeValueSource = connectionStatusTypeValueSource;
            _navigationService = navigationService;
            _tradingAccountInfoRepository = tradingAccountInfoRepository;

            // RaiseIsVisibleChanged is passed as the field's callback, so visibility listeners
            // hear about recalculated values.
            _isVisibleField = this.CreateCalculatedField(nameof(IsVisible), CalculateIsVisible, RaiseIsVisibleChanged);
            _titleField = this.CreateCalculatedField(nameof(Title), CalculateTitle);

            Command = commandFactory.Create(ShowPartnerProgram, showProgress: true);

            // Subscriptions are made only after both fields exist, because every handler calls
            // Refresh on them.
            _referMenuTypeValueSource.Invalidated += OnReferMenuTypeValueSourceInvalidated;
            _connectionStatusTypeValueSource.Invalidated += RefreshIsVisible;
            _tradingAccountInfoRepository.TradingAccountInfo.Updated += RefreshIsVisible;
        }

        private ReferMenuType ReferMenuType => _referMenuTypeValueSource.Value;

        public override bool IsVisible => _isVisibleField.Value;

        public override string Title => _titleField.Value;

        public override MenuIconType? MenuIconType => Services.Navigation.MenuIconType.Share;

        private void RefreshIsVisible() => _isVisibleField.Refresh();

        private bool CalculateIsVisible()
        {
            // Example: ReferralProgram with status Online but a non-MT5 account gives false, while
            // SimpleShare is visible whatever the connection. Any other enum value throws
            // ArgumentOutOfRangeException.
            switch (ReferMenuType)
            {
                case ReferMenuType.None:
                    return false;
                case ReferMenuType.SimpleShare:
                    return true;
                case ReferMenuType.ReferralProgram:
                    return _connectionStatusTypeValueSource.Value == ConnectionStatusType.Online &&
                           _tradingAccountInfoRepository.TradingAccountInfo.Type == EnvironmentType.MT5;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// A new refer type can change both visibility and title, so both fields are refreshed.
        /// </summary>
        private void OnReferMenuTypeValueSourceInvalidated()
        {
            _isVisibleField.Refresh();
            _titleField.Refresh();
        }

        /// <summary>
        /// None has no case, so executing the command in that state does nothing;
        /// CalculateIsVisible keeps the item hidden for None.
        /// </summary>
        private void ShowPartnerProgram()
        {
            switch (ReferMenuType)
            {
                case ReferMenuType.SimpleShare:
                    _navigationService.Push(typeof(SimpleShareViewModel));
                    break;
                case ReferMenuType.ReferralProgram:
                    _navigationService.Push(typeof(ReferTabViewModel));
                    break;
            }
        }

        /// <summary>
        /// Returns null for None, the same state in which the item is hidden.
        /// </summary>
        private string CalculateTitle()
        {
            switch (ReferMenuType)
            {
                case ReferMenuType.SimpleShare:
                    return MobileStrings.ShareMenu;
                case ReferMenuType.ReferralProgram:
                    return MobileStrings.PartnerCenter;
                default:
                    return null;
            }
        }

        protected override void HandleCurrentCultureChanged() => _titleField.Refresh();

        /// <summary>
        /// Handlers are detached from all three sources before the owned value source is disposed.
        /// </summary>
        public override void Dispose()
        {
            _referMenuTypeValueSource.Invalidated -= OnReferMenuTypeValueSourceInvalidated;
            _connectionStatusTypeValueSource.Invalidated -= RefreshIsVisible;
            _tradingAccountInfoRepository.TradingAccountInfo.Updated -= RefreshIsVisible;

            _referMenuTypeValueSource.Dispose();

            Command?.Dispose();

            base.Dispose();
        }
    }
}
