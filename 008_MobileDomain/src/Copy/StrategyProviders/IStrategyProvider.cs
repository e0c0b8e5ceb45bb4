/*
 * Defines a strategy provider: id, name, status, details, favorite flag and invite link
 * parameters, with Update taking another provider and an explicit SetDeletedStatus. Each
 * supporting enum gives several names to one integer; for example JmHidden, OnlyMe and ToOwner are
 * all 2.
 */
using Mobile.Domain.Equality;
using Mobile.Domain.Instrumentation;
using System;

namespace Mobile.Domain.Copy.StrategyProviders
{
    public enum JMVisibility : int
    {
        ToAll,
        ToAllFollowersAndOwner,
        ToOwner,
        JmVisible = ToAll,
        JmVisibleForFollowers = ToAllFollowersAndOwner,
        JmHidden = ToOwner,
        Anyone = ToAll,
        FollowersOnly = ToAllFollowersAndOwner,
        OnlyMe = ToOwner,
    }
    public enum PrivacySettings : int
    {
        InviteLink,
        NoLimits
    }
    /// <summary>
    /// Started is 0, Stopped 1, Deleted 2, Disabled 3, Updated 4 and Unknown 5. Closed and Removed
    /// equal Deleted, and Paused equals Disabled, so a switch cannot list two names of the same
    /// value as separate cases.
    /// </summary>
    public enum StrategyProviderStatus : int
    {
        Started, Stopped, Deleted, Disabled,
        Updated,
        Unknown,
        Active = Started,
        Running = Started,
        Approved = Started,
        Paused = Disabled,
        Closed = Deleted,
        Removed = Deleted,
    }
    public interface IStrategyProvider : INotifyUpdated, IDomainObjectWithId
    {
        string Name { get; }
        bool IsFavorite { get; set; }
        StrategyProviderStatus Status { get; }
        IStrategyProviderDetails Details { get; }
        event Action IsFavoriteChanged;
        void Update(IStrategyProvider strategyProvider);
        InviteLinkParameters InviteLinkParameters { get; set; }
        void SetDeletedStatus();
    }
}
