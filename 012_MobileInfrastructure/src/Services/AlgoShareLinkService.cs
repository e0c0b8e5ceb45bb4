/*
 * Turns an algorithm id into a relative path and passes it, with an empty second argument, to the
 * inherited ShareLink method, which carries out the actual sharing.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;
using Mobile.Domain.Parameters;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.Services;

/// <summary>
/// Registered as a singleton, so one instance serves every caller of IAlgoShareLinkService; the
/// class keeps no state of its own.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IAlgoShareLinkService))]
public sealed class AlgoShareLinkService : CTraderWebUrlShareLinkService, IAlgoShareLinkService
{
    public AlgoShareLinkService(IShareLinkService shareLinkService,
        IBuildConfiguration buildConfiguration,
        ICIdLoggedInUserService loggedInUserService,
        IAddParametersToUrlServiceIfNeeded addParametersToUrlServiceIfNeeded,
        IBrokerConfigurationRepository brokerConfigurationRepository)
        : base(shareLinkService, buildConfiguration, loggedInUserService, addParametersToUrlServiceIfNeeded, brokerConfigurationRepository)
    {
    }

    public async Task Share(int algorithmId)
    {
        // For algorithm id 42 the path passed on is "/algo/42".
        await ShareLink(RelativeUri.Format(algorithmId.ToString()), "");
    }

    /// <summary>
    /// The {0} placeholder is filled with the algorithm id.
    /// </summary>
    private const string RelativeUri = "/algo/{0}";
}
