/*
 * Shares a link to a symbol by formatting the symbol name into a relative path and passing it to
 * the inherited ShareLink. No share message is sent. The constructor only forwards its
 * dependencies to the base class.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;
using Mobile.Domain.Parameters;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.Services;

[Export(InstanceKind.Transient, typeof(ISymbolShareLinkService))]
public sealed class SymbolShareLinkService : CTraderWebUrlShareLinkService, ISymbolShareLinkService
{
    /// <summary>
    /// The symbol name "EURUSD" gives "/symbols/EURUSD". The name is inserted as given, with no
    /// escaping here.
    /// </summary>
    private const string RelativeUri = "/symbols/{0}";

    public SymbolShareLinkService(IShareLinkService shareLinkService,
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

    public async Task Share(string symbolName)
    {
        // An empty string is passed as the second argument because no share text is built for
        // symbols.
        await ShareLink(StringExtensions.Format(RelativeUri, symbolName), "");
    }
}
