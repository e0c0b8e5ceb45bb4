/*
 * Disposable, readiness-reporting collection of parent account plants, with an event raised when
 * any account updates.
 */
using System;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector
{
    public interface IParentAccountsPlantsRepository : IReadyStatusProvider, IDisposable
    {
        IRepositoryItems<Plant> Items { get; }

        event Action AnyAccountUpdated;
    }
}
