/*
 * Holds the current filter and replaces it through a cancellable async update that returns success
 * as a bool; it raises separate initialization and update events and offers Refresh along with
 * loading and ready status.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories;

namespace Mobile.Domain.Blotter.Filter
{
    public interface IBlotterFilterRepository : IReadyStatusProviderExtended, ILoadingStatusProvider
    {
        IBlotterFilter Filter { get; }
        event Action FilterInitialized;
        event Action FilterUpdated;
        Task<bool> UpdateFilterAsync(IBlotterFilter filter, IPublicCancellationToken cancellationToken);
        void Refresh();
    }
}
