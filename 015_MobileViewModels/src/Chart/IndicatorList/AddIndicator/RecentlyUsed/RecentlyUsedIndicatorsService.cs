using Core.Container;
using Mobile.AlgoModel.Metadata;
using Core.Tools.Threading;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator.RecentlyUsed;

/// <summary>
/// The indicators added lately, newest first, kept in the account's memento (name and time of the last add). Names
/// the indicator list no longer has are left out. Main thread only.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IRecentlyUsedIndicatorsService))]
public sealed class RecentlyUsedIndicatorsService : IRecentlyUsedIndicatorsService
{
    private const int MaxCount = 5;

    private readonly RecentlyUsedIndicatorsMemento _memento;
    private readonly IList<IndicatorMetadata> _allIndicators;
    private readonly RepositoryItemsCollection<IndicatorMetadata> _items = new(ThreadKind.Main);

    public RecentlyUsedIndicatorsService(RecentlyUsedIndicatorsMemento memento, IIndicatorCollectionFactory indicatorCollectionFactory)
    {
        _memento = memento;
        _allIndicators = indicatorCollectionFactory.CreatePlainList();
        _items.AddRange(ToMetadata());
    }

    public IRepositoryItems<IndicatorMetadata> Items => _items;

    public void MarkAsUsed(string indicatorName)
    {
        _memento.IndicatorParams.RemoveAll(p => p.Name == indicatorName);
        _memento.IndicatorParams.Insert(0, new RecentlyUsedIndicatorParamsMemento
        {
            Name = indicatorName,
            Timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
        });
        _memento.IndicatorParams.RemoveRange(Math.Min(MaxCount, _memento.IndicatorParams.Count),
            Math.Max(0, _memento.IndicatorParams.Count - MaxCount));

        _items.Clear();
        _items.AddRange(ToMetadata());
    }

    private IEnumerable<IndicatorMetadata> ToMetadata() =>
        _memento.IndicatorParams
            .OrderByDescending(p => p.Timestamp)
            .Select(p => _allIndicators.FirstOrDefault(m => m.Name == p.Name))
            .Where(m => m != null)
            .ToArray();
}
