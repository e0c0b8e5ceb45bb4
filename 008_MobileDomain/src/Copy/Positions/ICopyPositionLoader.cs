/*
 * Disposable, readiness-reporting loader of copy positions that grows through LoadMore. It exposes
 * CanLoadMore and a ReadyToLoadMore event.
 */
using System;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Copy.Positions
{
    public interface ICopyPositionLoader : IReadyStatusProvider, IDisposable
    {
        IRepositoryItems<ICIdPosition> Items { get; }
        bool CanLoadMore { get; }

        event Action ReadyToLoadMore;
        void LoadMore();
    }
}
