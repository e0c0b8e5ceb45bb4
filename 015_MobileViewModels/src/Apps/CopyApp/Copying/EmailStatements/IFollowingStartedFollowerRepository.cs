/*
 * Exposes a repository collection of followers, kept apart from the stopped-following counterpart,
 * and a ready status inherited from IReadyStatusProvider.
 */
using System.Diagnostics.CodeAnalysis;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.EmailStatements;

[SuppressMessage("ReSharper", "UnusedTypeParameter")]
public interface IFollowingStartedFollowerRepository : IReadyStatusProvider
{
    IRepositoryItems<IFollower> Followers { get; }
}
