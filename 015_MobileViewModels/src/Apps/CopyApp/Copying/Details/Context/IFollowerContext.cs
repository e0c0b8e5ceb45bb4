/*
 * Exposes one follower together with two change events, and the context must be disposed through
 * IDisposable.
 */
using Mobile.Domain.Copy.Followers;
using System.Diagnostics.CodeAnalysis;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Details.Context;

public interface IFollowerContext : IDisposable
{
    IFollower Follower { get; }

    event Action? FollowerChanged;

    event Action? FollowerOrStrategyUpdated;
}
