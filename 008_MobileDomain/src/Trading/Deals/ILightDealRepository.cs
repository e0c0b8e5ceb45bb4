using System;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Deals;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Trading.Deals;

/// <summary>
/// It helps to load all deals (closed) by specified filters
/// </summary>
public interface ILightDealRepository : ILoadingStatusProvider, IReadyStatusProviderBase
{
    IRepositoryItems<IClosingLightDeal> Items { get; }
    /// <summary>
    /// Received passes one deal at a time, while Items exposes the whole collection.
    /// </summary>
    event Action<IClosingLightDeal> Received;
}
