/*
 * Exposes a tri-state flag that tells whether the current account is shared with the user. A
 * loaded trader account takes priority and is checked through the sharing-status detection
 * service. With no account, it falls back to the sharing status stored for the last logged-in
 * user, and gives null when that status is unknown. Account switches call Invalidate, and Dispose
 * unsubscribes.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.User;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.ValueSources;

[Export(InstanceKind.Transient, typeof(ICurrentAccountIsSharedWithMeValueSource))]
public sealed class CurrentAccountIsSharedWithMeValueSource : ValueSourcePerDependency<bool?>, ICurrentAccountIsSharedWithMeValueSource
{
    private readonly ICurrentTraderAccountProvider _currentTraderAccountProvider;

    private readonly ILastLoggedInUserInformationService _lastLoggedInUserInformationService;

    private readonly ISharingStatusDetectionService _sharingStatusDetectionService;

    public CurrentAccountIsSharedWithMeValueSource(
        ICurrentTraderAccountProvider currentTraderAccountProvider,
        ILastLoggedInUserInformationService lastLoggedInUserInformationService,
        ISharingStatusDetectionService sharingStatusDetectionService)
    {
        _currentTraderAccountProvider = currentTraderAccountProvider;
        _lastLoggedInUserInformationService = lastLoggedInUserInformationService;
        _sharingStatusDetectionService = sharingStatusDetectionService;
        // Recalculated when the user switches to another account.
        _currentTraderAccountProvider.CurrentTraderAccountChanged += Invalidate;
    }

    protected override bool? CalculateValue()
    {
        var traderAccount = _currentTraderAccountProvider.CurrentTraderAccount;

        // A loaded account always yields true or false, never null; any status other than
        // SharedWithMe gives false.
        if (traderAccount != null)
            return _sharingStatusDetectionService.GetStatus(traderAccount) == AccountSharingStatus.SharedWithMe;

        // No account and no stored status: null means unknown rather than false.
        if (!_lastLoggedInUserInformationService.SharingStatus.HasValue)
            return null;

        return _lastLoggedInUserInformationService.SharingStatus == AccountSharingStatus.SharedWithMe;
    }

    public override void Dispose()
    {
        // Removes the same method group added in the constructor, so the provider stops calling
        // into a disposed source.
        _currentTraderAccountProvider.CurrentTraderAccountChanged -= Invalidate;
        base.Dispose();
    }
}
