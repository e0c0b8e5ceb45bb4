/*
 * Counts open positions whose symbol name equals a given name and keeps that count current by
 * listening to the position collection's item events. Clearing always invalidates, while added or
 * removed batches invalidate only when at least one item matches the name.
 */
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Positions;

public class PositionsCountValueSource : ValueSourcePerDependency<int>, IPositionsCountValueSource, IRepositoryItemsEventsListener<IPosition>
{
    private readonly IPositionRepository _positionRepository;
    private readonly string _symbolName;

    public PositionsCountValueSource(string symbolName, IPositionRepository positionRepository)
    {
        _symbolName = symbolName;
        _positionRepository = positionRepository;
        _positionRepository.Positions.ItemsEvents.AddListener(this);
    }

    public void OnCollectionCleared()
    {
        Invalidate();
    }

    public void OnItemsAdded(IReadOnlyCollection<IPosition> items)
    {
        // The name test is an exact, case-sensitive string comparison, the same one CalculateValue
        // uses.
        if (items.Any(position => position.Symbol.Name == _symbolName))
        {
            Invalidate();
        }
    }

    public void OnItemsRemoved(IReadOnlyCollection<IPosition> items)
    {
        if (items.Any(position => position.Symbol.Name == _symbolName))
        {
            Invalidate();
        }
    }

    protected override int CalculateValue()
    {
        // Each recompute scans the whole collection; an empty collection gives 0.
        return _positionRepository.Positions.Count(position => position.Symbol.Name == _symbolName);
    }

    public override void Dispose()
    {
        _positionRepository.Positions.ItemsEvents.RemoveListener(this);
        base.Dispose();
    }
}
