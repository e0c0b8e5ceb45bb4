using System;
using Mobile.Domain.Deals;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.ViewModels.Apps.TradeApp.History;

/// <summary>
/// Selects the closed deals a history tab shows; Changed is raised when the selection changes.
/// </summary>
public interface IHistoryFilter : IRepositoryItemsFilter<IClosingLightDeal>, IDisposable
{
}
