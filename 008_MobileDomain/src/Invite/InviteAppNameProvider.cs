/*
 * Keeps the stored invite tab name in line with sponsor info and the current culture. Any change
 * to sponsor info, to the repository's readiness, or to the culture recomputes the name, and the
 * culture listener also runs once during construction. GetAppName only reads the stored value, so
 * it returns whatever was last saved, including before the sponsor repository is ready.
 * InviteAppNameChanged is raised only when the stored value actually changes.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Localization;
using Mobile.Domain.Persistence;
using Mobile.Domain.Social;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.Invite;

[Export(InstanceKind.Singleton, typeof(IInviteAppNameProvider))]
public class InviteAppNameProvider: IInviteAppNameProvider, ICurrentCultureChangedListener
{
    private readonly ICurrentCultureService _currentCultureService;
    private readonly IInviteAppNamePersistenceService _persistenceService;
    private readonly ISponsorInfoRepository _sponsorInfoRepository;

    public InviteAppNameProvider(
        ICurrentCultureService currentCultureService,
        ISponsorInfoRepository sponsorInfoRepository,
        IInviteAppNamePersistenceService persistenceService)
    {
        _currentCultureService = currentCultureService;
        _sponsorInfoRepository = sponsorInfoRepository;
        _persistenceService = persistenceService;
        
        _sponsorInfoRepository.SponsorInfoChanged += UpdateAndRaiseInviteAppNameChanged;
        _sponsorInfoRepository.IsReadyChanged += UpdateAndRaiseInviteAppNameChanged;
        // Registered last, after all fields are set, because fireNow may call
        // OnCurrentCultureChanged straight away.
        _currentCultureService.CurrentCultureChangedEvent.AddListener(this, fireNow: true);
    }

    public void OnCurrentCultureChanged()
    {
        UpdateAndRaiseInviteAppNameChanged();
    }

    public string GetAppName() => _persistenceService.InviteAppName;

    public event Action InviteAppNameChanged;

    private void UpdateAndRaiseInviteAppNameChanged()
    {
        // Until sponsor info is ready, the stored name is left as it is and no event is raised.
        if (!_sponsorInfoRepository.IsReady)
            return;
        
        // The pattern matches only when SponsorInfo and its SponsorSettings are non-null and
        // ShowMyPartnerProfileSection is true; every other case uses the general invite name. The
        // strings are read again on each call, so a culture change can produce different text.
        var actualInviteName = _sponsorInfoRepository.SponsorInfo is { SponsorSettings.ShowMyPartnerProfileSection: true} ? 
            MobileStrings.PartnerInviteTabName : MobileStrings.InviteAppName; 
        
        // Skipping an equal value avoids rewriting the store and raising the event when nothing
        // changed.
        if (_persistenceService.InviteAppName == actualInviteName)
            return;

        _persistenceService.InviteAppName = actualInviteName;
        
        InviteAppNameChanged?.Raise();
    }
    
    public void Dispose()
    {
        _sponsorInfoRepository.SponsorInfoChanged -= UpdateAndRaiseInviteAppNameChanged;
        _sponsorInfoRepository.IsReadyChanged -= UpdateAndRaiseInviteAppNameChanged;
        _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);
    }
}
