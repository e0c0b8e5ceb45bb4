using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Account.InAppRules;
using Mobile.Domain.Connection;

#nullable enable
namespace Mobile.ViewModels.FluidOnBoardingRibbon.Infrastructure
{
    /// <summary>
    /// The ribbon rule for OAuth builds. A build without broker OAuth gets no rule and is ready at once; an OAuth
    /// build is ready once the user is signed in to cTrader ID, and has no rule until the account server sends one
    /// (no message of this build carries it yet).
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IOAuthFluidOnBoardingRepository))]
    public sealed class OAuthFluidOnBoardingRepository : IOAuthFluidOnBoardingRepository, IDisposable
    {
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICIdLoggedInUserService _cIdLoggedInUserService;

        public OAuthFluidOnBoardingRepository(IBuildConfiguration buildConfiguration, ICIdLoggedInUserService cIdLoggedInUserService)
        {
            _buildConfiguration = buildConfiguration;
            _cIdLoggedInUserService = cIdLoggedInUserService;
            _cIdLoggedInUserService.LoggedIn += OnLoggedIn;
            _cIdLoggedInUserService.SignedOut += OnSignedOut;
            IsReady = !_buildConfiguration.IsBrokerOAuthEnabled || _cIdLoggedInUserService.LoggedInUser != null;
        }

        public bool IsReady { get; private set; }

        public CIdUserProfileRibbonRule? Rule { get; private set; }

        public event Action? Changed;

        public event Action? IsReadyChanged;

        public event Action? ProtoEventReceived;

        private void OnLoggedIn(CIdLoggedInEventArgs args) => SetReady(true);

        private void OnSignedOut()
        {
            Rule = null;
            Changed?.Invoke();
            SetReady(!_buildConfiguration.IsBrokerOAuthEnabled);
        }

        private void SetReady(bool isReady)
        {
            if (IsReady == isReady)
            {
                return;
            }

            IsReady = isReady;
            IsReadyChanged?.Invoke();
        }

        public void Dispose()
        {
            _cIdLoggedInUserService.LoggedIn -= OnLoggedIn;
            _cIdLoggedInUserService.SignedOut -= OnSignedOut;
        }
    }
}
