/*
 * Tracks whether the user has dismissed the switch-to-live ribbon. A user hide event sets the
 * flag. A change or proto event from the OAuth onboarding repository clears it, and so does a
 * switch to a different trader login. Each of these invalidates the value, and CalculateValue only
 * returns the flag.
 */
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Account;
using Mobile.Domain.User;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.FluidOnBoardingRibbon.Infrastructure
{
    [Export(InstanceKind.Singleton, typeof(IForceHideFluidOnboardingRibbonValueSource))]
    public sealed class ForceHideFluidOnboardingRibbonValueSource : ValueSource<bool>, IForceHideFluidOnboardingRibbonValueSource
    {
        private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;
        private readonly IUserForceHideFluidOnboardingEventSource _forceHideFluidOnboardingEventSource;
        private readonly IOAuthFluidOnBoardingRepository _oAuthFluidOnBoardingRepository;
        /// <summary>
        /// Login of the last non-null current account, used to tell a real account switch from a
        /// repeated notification.
        /// </summary>
        private long? _currentUserLogin;
        private bool _isForceHideSwitchToLiveRibbon;

        public ForceHideFluidOnboardingRibbonValueSource(
            IUserForceHideFluidOnboardingEventSource forceHideFluidOnboardingEventSource,
            IOAuthFluidOnBoardingRepository oAuthFluidOnBoardingRepository,
            ICurrentTraderAccountProvider currentTraderAccountProvider)
            : base(ThreadKind.Any)
        {
            _oAuthFluidOnBoardingRepository = oAuthFluidOnBoardingRepository;
            _forceHideFluidOnboardingEventSource = forceHideFluidOnboardingEventSource;
            _currentTraderAccountProvider = currentTraderAccountProvider;

            // Seeded from the account present at construction, or null if there is none.
            _currentUserLogin = _currentTraderAccountProvider.CurrentTraderAccount?.TraderLogin;
            _currentTraderAccountProvider.CurrentTraderAccountChanged += CurrentTraderAccountProviderOnCurrentTraderAccountChanged;
            _forceHideFluidOnboardingEventSource.UserHideSwitchToLiveRibbon += ForceHideFluidOnboardingEventSourceOnUserHideFluidOnboarding;
            _oAuthFluidOnBoardingRepository.Changed += Enable;
            _oAuthFluidOnBoardingRepository.ProtoEventReceived += Enable;
        }

        /// <summary>
        /// Any OAuth repository change or proto event brings a dismissed ribbon back.
        /// </summary>
        private void Enable()
        {
            _isForceHideSwitchToLiveRibbon = false;
            Invalidate();
        }

        private void CurrentTraderAccountProviderOnCurrentTraderAccountChanged()
        {
            // A null account or an unchanged login leaves the flag alone. For example, if login
            // 100 dismisses the ribbon and the account then becomes null and then 100 again, the
            // ribbon stays hidden, while a switch to 200 shows it again.
            if (_currentTraderAccountProvider.CurrentTraderAccount != null && _currentUserLogin != _currentTraderAccountProvider.CurrentTraderAccount.TraderLogin)
            {
                _currentUserLogin = _currentTraderAccountProvider.CurrentTraderAccount.TraderLogin;
                _isForceHideSwitchToLiveRibbon = false;
                Invalidate();
            }
        }

        private void ForceHideFluidOnboardingEventSourceOnUserHideFluidOnboarding()
        {
            _isForceHideSwitchToLiveRibbon = true;
            Invalidate();
        }

        protected override bool CalculateValue()
        {
            return _isForceHideSwitchToLiveRibbon;
        }

        /// <summary>
        /// Removes the four handlers added in the constructor.
        /// </summary>
        public void Dispose()
        {
            _forceHideFluidOnboardingEventSource.UserHideSwitchToLiveRibbon -= ForceHideFluidOnboardingEventSourceOnUserHideFluidOnboarding;
            _currentTraderAccountProvider.CurrentTraderAccountChanged -= CurrentTraderAccountProviderOnCurrentTraderAccountChanged;
            _oAuthFluidOnBoardingRepository.Changed -= Enable;
            _oAuthFluidOnBoardingRepository.ProtoEventReceived -= Enable;
        }
    }
}
