/*
 * Opens the broker's quick deposit page through the browser service while the page initializes,
 * then closes the page unless initialization was canceled. The page lives only as long as that
 * browser call.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.CId.ELRONEX;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.FundsManagementApp.Elronex;

/// <summary>
/// Quick deposit of an Elronex client, opened above the trade app: it opens the broker's quick
/// deposit page (with a one-time sign-in token) in the browser and closes, leaving the trade app.
/// </summary>
[Export(InstanceKind.Transient, typeof(ElronexQuickDepositViewModel))]
public sealed class ElronexQuickDepositViewModel : PageViewModel<object>
{
    private readonly IElronexBrowserService _elronexBrowserService;
    private readonly INavigationService _navigationService;

    public ElronexQuickDepositViewModel(IMainThreadDispatcher mainThreadDispatcher,
                                        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
                                        IValidationAdapterFactory validationAdapterFactory,
                                        IElronexBrowserService elronexBrowserService,
                                        INavigationService navigationService)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
    {
        _elronexBrowserService = elronexBrowserService;
        _navigationService = navigationService;
    }

    /// <summary>
    /// The title and the analytic screen id both come from quick deposit constants: one is a
    /// localized string and the other an analytics id.
    /// </summary>
    public override string Title => MobileStrings.QuickDeposit;

    public override string AnalyticScreenId => AnalyticScreen.QuickDeposit;

    /// <summary>
    /// Order matters here. The base initialization runs first, and then the browser call is
    /// awaited. Only after that call returns is the page closed, and closing is skipped when the
    /// token was canceled during the awaits.
    /// </summary>
    protected override async Task InitializeAsync(object parameters, IPublicCancellationToken cancellationToken)
    {
        await base.InitializeAsync(parameters, cancellationToken);
        await _elronexBrowserService.ShowQuickDepositPage();
        if (!cancellationToken.IsCanceled)
            _navigationService.TryDisposeAndClose(this);
    }
}
