/*
 * Computes the URLs used to create a first live account and a first demo account. It recomputes
 * them whenever the GUI settings or the sponsor info signal a readiness change and, when broker
 * OAuth is enabled, whenever the partner id source is invalidated. The base class's IsReady gates
 * every update, so both properties stay null until it is true. With OAuth, both URLs come from the
 * settings section with the partner id appended. Without it, each URL is either the sponsor's
 * referral link or the settings URL, chosen by a separate flag for live and for demo. Handlers are
 * attached in the constructor and detached in Dispose under the same OAuth condition.
 */
using Core.Container;
using Core.GuiSettings.Model.CTID;
using Mobile.Domain.Application;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.Social;
using Mobile.ViewModels.CId.WebView;

namespace Mobile.ViewModels.Dialogs.CreateAccount;

[Export(typeof(IUrlForFirstAccountProvider))]
public class UrlForFirstAccountProvider : 
    ReadyStatusWrapper,
    IUrlForFirstAccountProvider
{
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly IGuiSettings<CTIDSettingsSection> _guiSettings;    
    private readonly IPartnerIdValueSource _partnerIdValueSource;

    private readonly ISponsorInfoRepository _sponsorInfoRepository;

    public UrlForFirstAccountProvider(
        IGuiSettings<CTIDSettingsSection> guiSettings,
        ISponsorInfoRepository sponsorInfoRepository,
        IBuildConfiguration buildConfiguration,
        IPartnerIdValueSource partnerIdValueSource
    ) : base(
        sponsorInfoRepository,
        guiSettings)
    {
        _guiSettings = guiSettings;
        _sponsorInfoRepository = sponsorInfoRepository;
        _buildConfiguration = buildConfiguration;
        _partnerIdValueSource = partnerIdValueSource;
        // Subscribed before the first update, so readiness reached after construction still
        // triggers a recompute.
        _guiSettings.IsReadyChanged += UpdateAccountsUrl;
        _sponsorInfoRepository.IsReadyChanged += UpdateAccountsUrl;

        // The partner id is used only in the OAuth branch, so it is watched only then. Dispose
        // checks the same flag to unsubscribe.
        if (_buildConfiguration.IsBrokerOAuthEnabled)
        {
            _partnerIdValueSource.Invalidated += UpdateAccountsUrl;
        }

        // Initial attempt. If not ready yet, it does nothing, and the event handlers fill the URLs
        // later.
        UpdateAccountsUrl();
    }

    public string? CreateFirstDemoAccountUrl { get; private set; }

    public string? CreateFirstLiveAccountUrl { get; private set; }

    private void UpdateAccountsUrl()
    {
        if (!IsReady)
        {
            return;
        }

        if (_buildConfiguration.IsBrokerOAuthEnabled)
        {
            UpdateAccountsUrlForOAuthBroker();
            return;
        }

        UpdateAccountsUrlForNonOAuthBroker();
    }

    private void UpdateAccountsUrlForNonOAuthBroker()
    {
        // Each URL is chosen independently, so live may use the referral link while demo uses the
        // settings URL.
        CreateFirstLiveAccountUrl = _sponsorInfoRepository.UseReferralLinkForLiveAccountCreate
            ? _sponsorInfoRepository.SponsorInfo.BrokerReferralLink
            : _guiSettings.Section.CreateFirstLiveAccountUrl;

        CreateFirstDemoAccountUrl = _sponsorInfoRepository.UseReferralLinkForDemoAccountCreate
            ? _sponsorInfoRepository.SponsorInfo.BrokerReferralLink
            : _guiSettings.Section.CreateFirstDemoAccountUrl;
    }

    private void UpdateAccountsUrlForOAuthBroker()
    {
        // The settings URLs are assigned first, so they remain as the result when there is no
        // partner id.
        CreateFirstLiveAccountUrl = _guiSettings.Section.CreateFirstLiveAccountUrl;
        CreateFirstDemoAccountUrl = _guiSettings.Section.CreateFirstDemoAccountUrl;

        if (string.IsNullOrEmpty(_partnerIdValueSource.Value))
        {
            return;
        }

        // The query is appended as is. For example, a settings URL U and partner id 42 give
        // U?&partnerId=42, and a null settings URL becomes an empty prefix.
        CreateFirstLiveAccountUrl = $"{CreateFirstLiveAccountUrl}?&partnerId={_partnerIdValueSource.Value}";
        CreateFirstDemoAccountUrl = $"{CreateFirstDemoAccountUrl}?&partnerId={_partnerIdValueSource.Value}";
    }

    public override void Dispose()
    {
        _guiSettings.IsReadyChanged -= UpdateAccountsUrl;
        _sponsorInfoRepository.IsReadyChanged -= UpdateAccountsUrl;

        if (_buildConfiguration.IsBrokerOAuthEnabled)
        {
            _partnerIdValueSource.Invalidated -= UpdateAccountsUrl;
        }

        base.Dispose();
    }
}
