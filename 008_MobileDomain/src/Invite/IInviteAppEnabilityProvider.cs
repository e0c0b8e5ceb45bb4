/*
 * Tells whether the invite app is enabled and signals when that changes.
 */
using System;

namespace Mobile.Domain.Invite;

public interface IInviteAppEnabilityProvider
{
    bool IsInviteAppEnabled { get; }

    event Action InviteAppEnabilityChanged;
}
