using System.Linq;
using Core.Container;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Aggregation;

namespace Mobile.Infrastructure.Server.Repositories;

/// <summary>
/// The aggregated positions, one per trade side and symbol. An aggregate is created with its first
/// positions, takes later ones, and leaves the list (and is disposed) once it becomes empty.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IAggregatedPositionsStorage))]
public class AggregatedPositionsStorage : IAggregatedPositionsStorage
{
	private readonly IAggregatedPositionFactory _aggregatedPositionFactory;
	private readonly IRepositoryItemsCollection<IAggregatedPosition> _aggregatedPositions;
	private readonly object _lock = new();

	public AggregatedPositionsStorage(IAggregatedPositionFactory aggregatedPositionFactory, IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory)
	{
		_aggregatedPositionFactory = aggregatedPositionFactory;
		_aggregatedPositions = repositoryItemsCollectionFactory.Create<IAggregatedPosition>();
	}

	public IRepositoryItems<IAggregatedPosition> AggregatedPositions => _aggregatedPositions;

	public IAggregatedPosition GetAggregatedPositionBySourcePosition(IPosition position)
	{
		lock (_lock)
		{
			return _aggregatedPositions.FirstOrDefault(aggregatedPosition => aggregatedPosition.Contains(position));
		}
	}

	/// <summary>
	/// With no positions and no aggregate yet for the side and symbol, nothing is created and the
	/// result is null (an aggregate is never empty).
	/// </summary>
	public IAggregatedPosition GetOrCreateAggregatedPosition(TradeSide tradeSide, ISymbol symbolModel, params IPosition[] positions)
	{
		lock (_lock)
		{
			var existing = _aggregatedPositions.FirstOrDefault(aggregatedPosition =>
				aggregatedPosition.TradeSide == tradeSide && aggregatedPosition.Symbol.Id == symbolModel.Id);
			if (existing != null)
			{
				existing.Add(positions.Where(position => !existing.Contains(position)).ToArray());
				return existing;
			}

			if (positions.Length == 0)
			{
				return null;
			}

			var created = _aggregatedPositionFactory.Create(symbolModel, tradeSide, positions);
			created.BecameEmpty += OnBecameEmpty;
			_aggregatedPositions.Add(created);
			return created;
		}
	}

	public void Clear()
	{
		IAggregatedPosition[] removed;
		lock (_lock)
		{
			removed = _aggregatedPositions.ToArray();
			_aggregatedPositions.Clear();
		}

		foreach (var aggregatedPosition in removed)
		{
			Release(aggregatedPosition);
		}
	}

	private void OnBecameEmpty(IAggregatedPosition aggregatedPosition)
	{
		lock (_lock)
		{
			_aggregatedPositions.Remove(aggregatedPosition);
		}

		Release(aggregatedPosition);
	}

	private void Release(IAggregatedPosition aggregatedPosition)
	{
		aggregatedPosition.BecameEmpty -= OnBecameEmpty;
		aggregatedPosition.Dispose();
	}

	public void Dispose()
	{
		Clear();
	}
}
