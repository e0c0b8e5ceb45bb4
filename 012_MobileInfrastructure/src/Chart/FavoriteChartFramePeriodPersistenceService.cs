/*
 * Keeps the current user's favorite chart frame periods as an in-memory collection backed by a
 * per-ctid memento. The collection is built from the memento at construction and rebuilt whenever
 * the base reports that the current user's memento changed. Every add or remove writes the whole
 * collection back as a new memento array.
 */
using System.Linq;
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Connection;
using Mobile.Domain.Persistence;
using Mobile.Domain.Persistence.Initialization;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Infrastructure.Chart;

[Export(InstanceKind.Singleton, typeof(IFavoriteChartFramePeriodPersistenceService))]
public sealed class FavoriteChartFramePeriodPersistenceService : PerCtidPersistenceServiceBase<FavoriteChartFramePeriodsMemento>, IFavoriteChartFramePeriodPersistenceService
{
    /// <summary>
    /// Replaced rather than cleared on a user change, so a collection taken from Items earlier
    /// still holds the previous user's periods.
    /// </summary>
    private RepositoryItemsCollection<ChartFramePeriod> _items;
    
    public FavoriteChartFramePeriodPersistenceService(FavoriteChartFramePeriodsPerCtidMemento favoriteChartFramePeriodsMemento, ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider, IMementoFactory mementoFactory) : base(favoriteChartFramePeriodsMemento, cIdMainConnectionStatusProvider, mementoFactory)
    {
        _items = GetItemsFromMemento();
    }

    public IRepositoryItems<ChartFramePeriod> Items => _items;

    public void AddFavorite(ChartFramePeriod chartFramePeriod)
    {
        if (Items.Contains(chartFramePeriod))
        {
            // Duplicates are ignored, and the memento is not rewritten.
            return; // already exists
        }
        
        _items.Add(chartFramePeriod);
        UpdateMementoFromItems();
    }

    public void RemoveFavorite(ChartFramePeriod chartFramePeriod)
    {
        // Removing a period that is not present still rewrites the memento from the unchanged
        // collection.
        _items.Remove(chartFramePeriod);
        UpdateMementoFromItems();
    }

    protected override void OnMementoForCurrentUserChanged()
    {
        _items = GetItemsFromMemento();
    }

    private RepositoryItemsCollection<ChartFramePeriod> GetItemsFromMemento()
    {
        return new RepositoryItemsCollection<ChartFramePeriod>(
            MementoForCurrentUser.FavoritePeriods.Select(memento => memento.ToChartFramePeriod()), ThreadKind.Ui);
    }

    private void UpdateMementoFromItems()
    {
        MementoForCurrentUser.FavoritePeriods = _items.Select(p => p.ToMemento()).ToArray();
    }
}
