/*
 * Tells whether an account that is not confirmed should be disabled.
 */
using Mobile.Domain.CId.Account;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

public interface ICopyAccountAvailabilityProvider
{
    bool ShouldDisableNotConfirmedAccount(ICIdTraderAccount account);
}
