/*
 * Shares a link to a strategy provider's page. Share turns the provider's Id into a relative path
 * and its Name into a localized share message, then hands both to the inherited ShareLink. The
 * constructor only passes its five dependencies on to the base class, so the link and share
 * behaviour itself comes from there.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Parameters;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.Services;

[Export(InstanceKind.Transient, typeof(IStrategyProviderShareLinkService))]
public sealed class StrategyProviderShareLinkService : CTraderWebUrlShareLinkService, IStrategyProviderShareLinkService
{
    /// <summary>
    /// The {0} is filled with the provider's Id, so Id 42 gives "/copy/strategy/42". Only the
    /// relative path is built here.
    /// </summary>
    private const string RelativeUri = "/copy/strategy/{0}";

    public StrategyProviderShareLinkService(IShareLinkService shareLinkService,
        IBuildConfiguration buildConfiguration,
        ICIdLoggedInUserService loggedInUserService,
        IAddParametersToUrlServiceIfNeeded addParametersToUrlServiceIfNeeded,
        IBrokerConfigurationRepository brokerConfigurationRepository) : base(
        shareLinkService,
        buildConfiguration,
        loggedInUserService,
        addParametersToUrlServiceIfNeeded,
        brokerConfigurationRepository)
    {
    }

    public async Task Share(IStrategyProvider strategyProvider)
    {
        // The second argument puts the provider's Name into the localized share text. Awaiting
        // ShareLink lets its failures reach the caller.
        await ShareLink(StringExtensions.Format(RelativeUri, strategyProvider.Id),
            StringExtensions.Format(LocalizedStrings.MobileStrings.Share_0_StrategyLinkTo, strategyProvider.Name));
    }
}
