/*
 * Exposes an IsLoading flag and an event signalling that it changed.
 */
using System;

namespace Mobile.Domain.Repositories
{
    public interface ILoadingStatusProvider
    {
        bool IsLoading { get; }

        event Action IsLoadingChanged;
    }
}
