/*
 * Drives the ribbon item built from a rule held by an OAuth onboarding repository. Title, colour,
 * close button and navigation arrow are all calculated from a cached copy of that rule. When the
 * repository raises Changed or IsReadyChanged, the cached rule is replaced and every calculated
 * field is refreshed. Tapping the ribbon turns the rule's action URL into an OAuth URL and opens
 * it in the in-app or the external browser. If the token has expired, the user is asked to log in
 * again. The hide command force-hides the ribbon, and Dispose cancels any pending request and
 * detaches from the repository.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Account.InAppRules;
using Mobile.Domain.CId.Configurations;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.FluidOnBoardingRibbon.Infrastructure;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.FluidOnBoardingRibbon.Items.OAuthRibbonRule;

[Export(withPublicInterfaces: typeof(IFluidOnBoardingOAuthRibbonRuleViewModel))]
public sealed class FluidOnBoardingOAuthRibbonRuleViewModel : ViewModel, IFluidOnBoardingOAuthRibbonRuleViewModel
{
    /// <summary>
    /// Fallback colour string used by CustomColor whenever there is no rule or the rule has no
    /// colour.
    /// </summary>
    private const string RuleDefaultColor = "#009344";

    private readonly IOAuthFluidOnBoardingRepository _aAuthFluidOnBoardingRepository;
    private readonly IAskUserForReloginService _askUserForReloginService;
    private readonly IBrowserService _browserService;
    private readonly IBuildConfiguration _buildConfiguration;

    /// <summary>
    /// Its public token is passed to every awaited call in TryToExecuteOnBoarding. Dispose cancels
    /// it, and the handler swallows OperationCanceledException.
    /// </summary>
    private readonly IPrivateCancellationToken _cancellationToken;

    private readonly ICIdOAuthUrlService _cIdUrlService;
    private readonly ICalculatedField<string?> _customColorField;
    private readonly IUserForceHideFluidOnboardingRibbonService _forceHideFluidOnboardingRibbonService;

    private readonly ICalculatedField<bool> _isCloseButtonVisibleField;
    private readonly ICalculatedField<bool> _isNavigationArrowVisibleField;

    private readonly ICalculatedField<string> _titleField;

    /// <summary>
    /// Cached copy of the repository's rule, read by every calculated field, so it must be assigned
    /// before the fields are refreshed. Null means no rule, which gives an empty title, the default
    /// colour, and no close button or arrow.
    /// </summary>
    private CIdUserProfileRibbonRule? _ruleData;

    public FluidOnBoardingOAuthRibbonRuleViewModel(
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        INavigationCommandFactory navigationCommandFactory,
        IUserForceHideFluidOnboardingRibbonService forceHideFluidOnboardingRibbonService,
        IBrowserService browserService,
        ICIdOAuthUrlService cIdUrlService,
        IBuildConfiguration buildConfiguration,
        IOAuthFluidOnBoardingRepository aAuthFluidOnBoardingRepository,
        IAskUserForReloginService askUserForReloginService,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory)
    {
        _forceHideFluidOnboardingRibbonService = forceHideFluidOnboardingRibbonService;
        _browserService = browserService;
        _cIdUrlService = cIdUrlService;
        _buildConfiguration = buildConfiguration;
        _aAuthFluidOnBoardingRepository = aAuthFluidOnBoardingRepository;
        _askUserForReloginService = askUserForReloginService;
        _cancellationToken = privateCancellationTokenFactory.Create();

        _ruleData = _aAuthFluidOnBoardingRepository.Rule;
        _customColorField = CalculatedFields.CreateCalculatedField(this,
                                                                   nameof(CustomColor),
                                                                   () => _ruleData?.Color ?? RuleDefaultColor);

        // With no rule the close button is hidden. A rule whose Closable is null shows it, so only
        // an explicit false hides it.
        _isCloseButtonVisibleField = CalculatedFields
            .CreateCalculatedField(this,
                                   nameof(IsCloseButtonVisible),
                                   () => _ruleData != null
                                              ? _ruleData.Closable ?? true
                                              : false);

        // The arrow is shown only when the rule has an action carrying at least one of the two
        // URLs. These are the same cases TryToExecuteOnBoarding can open.
        _isNavigationArrowVisibleField = CalculatedFields
            .CreateCalculatedField(this,
                                   nameof(IsNavigationArrowVisible),
                                   () => _ruleData?.Action != null && (_ruleData.Action.UrlExternal != null || _ruleData.Action.UrlInApp != null));
        _titleField = CalculatedFields
            .CreateCalculatedField(this,
                                   nameof(Title),
                                   () => _ruleData?.Title ?? string.Empty);
        HideOnBoardingCommand = mobileRelayCommandFactory.Create(_forceHideFluidOnboardingRibbonService.ForceHideRibbon);
        TryToExecuteOnBoardingCommand = navigationCommandFactory.Create(TryToExecuteOnBoarding);

        // Both events run the same handler, which does nothing when the rule read back equals the
        // cached one.
        _aAuthFluidOnBoardingRepository.Changed += OnProfileUpdated;
        _aAuthFluidOnBoardingRepository.IsReadyChanged += OnProfileUpdated;
    }

    public IMobileCommand TryToExecuteOnBoardingCommand { get; }

    public IMobileCommand HideOnBoardingCommand { get; }

    public string Title => _titleField.Value;

    public FluidOnboardingRibbonState State => FluidOnboardingRibbonState.RibbonRuleFromProtoCIDGetInAppRibbonRes;

    /// <summary>
    /// This item gives its colour as a string through CustomColor, not as a palette value, so Color
    /// is always null.
    /// </summary>
    public FluidOnBoardingColor? Color => null;
    public string? CustomColor => _customColorField.Value;

    public bool IsCloseButtonVisible => _isCloseButtonVisibleField.Value;

    public bool IsNavigationArrowVisible => _isNavigationArrowVisibleField.Value;

    private void OnProfileUpdated()
    {
        var ruleData = _aAuthFluidOnBoardingRepository.Rule;

        // Nothing changed, so the four refreshes are skipped.
        if (_ruleData == ruleData)
        {
            return;
        }

        _ruleData = ruleData;

        _customColorField.Refresh();
        _isCloseButtonVisibleField.Refresh();
        _isNavigationArrowVisibleField.Refresh();
        _titleField.Refresh();
    }

    /// <summary>
    /// Runs as a command handler, so it is async void. Only OperationCanceledException is caught;
    /// any other exception from the awaited calls is not handled here.
    /// </summary>
    private async void TryToExecuteOnBoarding()
    {
        try
        {
            if (_ruleData?.Action is null)
            {
                return;
            }

            var ruleAction = _ruleData.Action;

            // The in-app URL wins when both are set. For example, an action with UrlInApp and
            // UrlExternal opens in-app, one with only UrlExternal opens externally, and one with
            // neither becomes None.
            var urlToProcess = ruleAction.UrlInApp != null
                                   ? new UrlToProcess(UrlType.InApp, ruleAction.UrlInApp)
                                   : ruleAction.UrlExternal != null
                                       ? new UrlToProcess(UrlType.External, ruleAction.UrlExternal)
                                       : new(UrlType.None, string.Empty);

            // An action with no URL has nothing to open, so tapping just hides the ribbon.
            if (urlToProcess.Type is UrlType.None)
            {
                _forceHideFluidOnboardingRibbonService.ForceHideRibbon();

                return;
            }

            // withPrompt is always true here. The URL returned by the service, not the raw rule
            // URL, is what gets opened.
            var oAuthUrlResult =
                await _cIdUrlService.GetOAuthUrl(urlToProcess.Url,
                                                 withPrompt: true,
                                                 _cancellationToken.PublicToken);

            if (!oAuthUrlResult.Succeed)
            {
                // Only an expired token triggers the relogin dialog. Any other failure ends the
                // tap silently, with nothing opened.
                if (oAuthUrlResult.Error is GetOAuthUrlActionError.TokenExpiredError)
                {
                    await _askUserForReloginService.ShowDialogAndLogOutIfNeededAsync(_cancellationToken.PublicToken);
                }

                return;
            }

            switch (urlToProcess.Type)
            {
                case UrlType.InApp:
                    // The in-app browser is also given the build's OAuth sign-in finish URL
                    // substring; the second argument is an empty string.
                    _browserService.OpenBrowser(oAuthUrlResult.Url.NotNull(), string.Empty, _buildConfiguration.OAuthSignInFinishUrlSubstring);

                    break;

                case UrlType.External:
                    _browserService.OpenExternalBrowser(oAuthUrlResult.Url.NotNull());

                    break;
            }
        }
        catch (OperationCanceledException)
        {
        }
    }

    /// <summary>
    /// Detaching first stops further rule refreshes. Cancelling the token then ends any tap still
    /// awaiting the OAuth URL or the dialog.
    /// </summary>
    public override void Dispose()
    {
        _aAuthFluidOnBoardingRepository.Changed -= OnProfileUpdated;
        _aAuthFluidOnBoardingRepository.IsReadyChanged -= OnProfileUpdated;
        _cancellationToken.TryCancel();
        TryToExecuteOnBoardingCommand.Dispose();
        HideOnBoardingCommand.Dispose();

        base.Dispose();
    }

    private record UrlToProcess(UrlType Type, string Url);

    private enum UrlType
    {
        InApp,
        External,
        None
    }
}
