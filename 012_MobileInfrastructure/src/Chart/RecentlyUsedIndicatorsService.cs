using Core.Container;
using Core.Tools.Threading;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Connection;
using Mobile.Domain.Persistence.Initialization;
using Mobile.Domain.Persistence;
using Mobile.Domain.Repositories.Collections;
using Mobile.ViewModels.Chart.IndicatorList.AddIndicator.RecentlyUsed;

namespace Mobile.Infrastructure.Chart;

/// <summary>
/// The indicators added lately, newest first, kept in the current account's memento (name and time of the last add),
/// which also stamps each indicator's last access time. Names the indicator registry no longer has are left out. The
/// list is built again when another account logs in. Main thread only.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IRecentlyUsedIndicatorsService))]
public sealed class RecentlyUsedIndicatorsService : PerCtidPersistenceServiceBase<RecentlyUsedIndicatorsMemento>, IRecentlyUsedIndicatorsService
{
    private const int MaxCount = 5;

    private readonly IndicatorMetadata[] _allIndicators;
    private readonly RepositoryItemsCollection<IndicatorMetadata> _items = new(ThreadKind.Main);

    public RecentlyUsedIndicatorsService(RecentlyUsedIndicatorsPerCtidMemento recentlyUsedIndicatorsMemento,
        ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider, IMementoFactory mementoFactory, IIndicatorRegistry indicatorRegistry)
        : base(recentlyUsedIndicatorsMemento, cIdMainConnectionStatusProvider, mementoFactory)
    {
        _allIndicators = indicatorRegistry.IndicatorMetadatas;
        _items.AddRange(ToMetadata());
    }

    public IRepositoryItems<IndicatorMetadata> Items => _items;

    public void MarkAsUsed(string indicatorName)
    {
        var used = MementoForCurrentUser.IndicatorParams;
        used.RemoveAll(p => p.Name == indicatorName);
        used.Insert(0, new RecentlyUsedIndicatorParamsMemento { Name = indicatorName, Timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() });
        if (used.Count > MaxCount)
        {
            used.RemoveRange(MaxCount, used.Count - MaxCount);
        }

        OnMementoForCurrentUserChanged();
    }

    protected override void OnMementoForCurrentUserChanged()
    {
        _items.Clear();
        _items.AddRange(ToMetadata());
    }

    private IndicatorMetadata[] ToMetadata()
    {
        var used = new List<IndicatorMetadata>();
        foreach (var recentlyUsed in MementoForCurrentUser.IndicatorParams.OrderByDescending(p => p.Timestamp))
        {
            if (_allIndicators.FirstOrDefault(m => m.Name == recentlyUsed.Name) is { } metadata)
            {
                metadata.LastAccessTimestamp = recentlyUsed.Timestamp;
                used.Add(metadata);
            }
        }

        return used.ToArray();
    }
}
