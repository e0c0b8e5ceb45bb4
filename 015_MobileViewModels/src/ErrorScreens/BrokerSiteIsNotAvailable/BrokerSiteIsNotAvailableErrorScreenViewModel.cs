/*
 * Error screen for an unreachable broker site that starts loading the broker's contact details as
 * soon as it is built. The loader task is started and not awaited. It sets ContactInformation when
 * the contacts arrive, which raises a change for bindings; if loading throws, the error is logged
 * and the property stays null. The answer task and the title come from
 * WebViewErrorScreenViewModelBase.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.GuiSettings.Model;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Broker;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.ErrorScreens.BrokerSiteIsNotAvailable;

/// <summary>
/// The broker's page could not be reached. The broker's contacts load when the screen is made;
/// ContactInformation is null until they arrive.
/// </summary>
[Export(InstanceKind.Factory, typeof(BrokerSiteIsNotAvailableErrorScreenViewModel))]
public sealed class BrokerSiteIsNotAvailableErrorScreenViewModel : WebViewErrorScreenViewModelBase, IBrokerSiteIsNotAvailableErrorScreenViewModel
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BrokerSiteIsNotAvailableErrorScreenViewModel));

    private ContactInformation? _contactInformation;

    public BrokerSiteIsNotAvailableErrorScreenViewModel(string title, INavigationService navigationService,
        IBrokerContactInfoProvider brokerContactInfoProvider)
        : base(title, navigationService)
    {
        // The task is discarded on purpose, so the constructor never waits. All exceptions are
        // caught inside, so the discarded task does not fault.
        _ = LoadContactInformationAsync(brokerContactInfoProvider);
    }

    public override string AnalyticScreenId => AnalyticScreen.BrokerSiteIsNotAvailableErrorScreen;

    public string Description => MobileStrings.BrokerWebsiteNotAvailable;

    public ContactInformation? ContactInformation
    {
        get => _contactInformation;
        // The setter is private, so only the loader can fill this property, and SetProperty
        // notifies bindings once the contacts arrive.
        private set => SetProperty(ref _contactInformation, value);
    }

    private async Task LoadContactInformationAsync(IBrokerContactInfoProvider brokerContactInfoProvider)
    {
        try
        {
            // A failure leaves ContactInformation null; no retry is made.
            ContactInformation = await brokerContactInfoProvider.GetContactInformation();
        }
        catch (System.Exception e)
        {
            _logger.Error(e, "Failed to load the broker's contact information");
        }
    }
}
