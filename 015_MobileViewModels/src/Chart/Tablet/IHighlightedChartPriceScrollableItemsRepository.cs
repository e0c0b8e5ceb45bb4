using System;
using System.Collections.Generic;
using Mobile.Domain.Instrumentation;

namespace Mobile.ViewModels.Chart.Tablet;

/// <summary>
/// The trades drawn highlighted on the tablet chart next to an order ticket, such as the
/// position a market order would open. Changed is raised after every change of Items.
/// </summary>
public interface IHighlightedChartPriceScrollableItemsRepository
{
    IReadOnlyCollection<IDomainObjectWithId> Items { get; }

    event Action Changed;

    void Add(IDomainObjectWithId item);

    void Remove(IDomainObjectWithId item);

    /// <summary>
    /// Remembers the current items; disposing the result puts them back, so a screen can restore
    /// what was highlighted before it opened.
    /// </summary>
    IDisposable SaveState();
}
