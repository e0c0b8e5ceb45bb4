/*
 * Turns an incoming invite link into a navigation stack that opens the partnership share tab. It
 * only acts while the attribution provider still says the tab needs showing, and only for links to
 * the site root carrying a "u" query parameter. It then waits for the sponsor repository to be
 * ready and for sponsor info to load, and requires the sponsor settings to allow the partner
 * profile section. On success it clears the provider's flag, so at most one such link is acted on
 * until the flag is raised again.
 */
using System;
using System.Threading.Tasks;
using System.Web;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Extensions;
using Mobile.Domain.Invite;
using Mobile.Domain.Social;
using Mobile.ViewModels.Apps.Invite.InviteTabs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.DeepLinks;

[Export(typeof(IInvitePlatformDeepLinkHandler), InstanceKind.Global)]
public class InvitePlatformDeepLinkHandler: IInvitePlatformDeepLinkHandler
{
    private readonly ISponsorInfoRepository _sponsorInfoRepository;
    private readonly IShowPartnerTabOnAttributionStatusProvider _showPartnerTabOnAttributionStatusProvider;

    public InvitePlatformDeepLinkHandler(
        ISponsorInfoRepository sponsorInfoRepository,
        IShowPartnerTabOnAttributionStatusProvider showPartnerTabOnAttributionStatusProvider)
    {
        _sponsorInfoRepository = sponsorInfoRepository;
        _showPartnerTabOnAttributionStatusProvider = showPartnerTabOnAttributionStatusProvider;
    }

    /// <summary>
    /// Each failed check returns null rather than throwing, except that new Uri throws on a link
    /// that is not absolute.
    /// </summary>
    public async Task<IBackStackConfiguration> HandleAsync(string link, IPublicCancellationToken publicCancellationToken)
    {
        if (!_showPartnerTabOnAttributionStatusProvider.DoesNeedToShow)
            return null;

        Uri uri = new(link);

        string path = uri.AbsolutePath;

        if (!path.IsNullOrEmpty() && path != "/")
            return null;

        var query = HttpUtility.ParseQueryString(uri.Query);

        // A present but empty value such as "?u=" yields an empty string, not null, and still
        // passes this check.
        if (query["u"] == null)
            return null;

        // Readiness is awaited before waiting for the sponsor info load, so SponsorInfo is read
        // only after both steps finish.
        await _sponsorInfoRepository.ReadyAsync(publicCancellationToken);
        await _sponsorInfoRepository.TryWaitForSponsorInfoLoading(publicCancellationToken);

        var sponsorInfo = _sponsorInfoRepository.SponsorInfo;
        if (sponsorInfo == null || sponsorInfo.SponsorSettings?.ShowMyPartnerProfileSection != true)
            return null;

        // The flag is cleared only after every check has passed, so a rejected link leaves it set
        // for a later one.
        _showPartnerTabOnAttributionStatusProvider.ResetNeedToShow();

        return new BackStackConfiguration(new[]
        {
            new BackStackConfigurationItem(typeof(InviteAppViewModel), new InviteAppViewModelParameters
            {
                DesiredTabKind = InviteTabs.PartnershipShareTab
            })
        });
    }
}
