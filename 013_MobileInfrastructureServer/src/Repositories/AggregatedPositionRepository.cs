/*
 * Mirrors the position repository as aggregated positions grouped by trade side and then symbol.
 * It listens to the position collection's added, removed and cleared notifications and to position
 * updates, and turns each into operations on the aggregated positions storage. The storage holds
 * the aggregated collection, whose add and remove events are re-raised here as ItemsAdded and
 * ItemsRemoved. The position repository is also handed to ReadyStatusWrapper, and Dispose detaches
 * all listeners and disposes the storage.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Events.Simple;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Aggregation;

namespace Mobile.Infrastructure.Server.Repositories;

[Export(typeof(IAggregatedPositionRepository))]
[Export(typeof(IRepositoryItemsEventsListener<IPosition>))]
public class AggregatedPositionRepository : ReadyStatusWrapper, IAggregatedPositionRepository, IRepositoryItemsEventsListener<IPosition>
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger("AggregatedPositionRepository");

	public IRepositoryItems<IAggregatedPosition> Positions => _aggregatedPositionsStorage.AggregatedPositions;

	public event Action ItemsRemoved;
	public event Action ItemsAdded;

	private readonly IAggregatedPositionsStorage _aggregatedPositionsStorage;
	private readonly IPositionRepository _positionRepository;
	private readonly SimpleEventListener<PositionUpdatedArgs> _positionUpdateEventListener;

	public AggregatedPositionRepository(IPositionRepository positionRepository, IAggregatedPositionsStorage aggregatedPositionsStorage)
		: base(positionRepository)
	{
		_positionRepository = positionRepository;
		_aggregatedPositionsStorage = aggregatedPositionsStorage;
		_aggregatedPositionsStorage.AggregatedPositions.ItemsAdded += OnAggregatedPositionsItemsAdded;
		_aggregatedPositionsStorage.AggregatedPositions.ItemsRemoved += OnAggregatedPositionsItemsRemoved;

		// Listeners are attached first; existing positions are then fed through OnItemsAdded at
		// the end of the constructor.
		_positionRepository.Positions.ItemsEvents.AddListener(this);
		
		_positionUpdateEventListener = new SimpleEventListener<PositionUpdatedArgs>(OnPositionUpdated);
		_positionRepository.PositionUpdatedEvent.AddListener(_positionUpdateEventListener);

		OnItemsAdded(_positionRepository.Positions);
	}

	public void OnCollectionCleared()
	{
		_logger.Info("OnCollectionCleared");
		
		_aggregatedPositionsStorage.Clear();
	}

	public void OnItemsAdded(IReadOnlyCollection<IPosition> items)
	{
		// Materialised once because the items are enumerated both for grouping and for the log
		// line.
		var positions = items.ToArray();

		// Example: two EURUSD buys and one EURUSD sell produce two storage calls, (Buy, EURUSD, 2
		// positions) and (Sell, EURUSD, 1 position).
		foreach (var positionsByTradeSideMap in positions.GroupBy(position => position.TradeSide))
		{
			foreach (var positionsBySymbolMap in positionsByTradeSideMap.GroupBy(position => position.Symbol))
			{
				_aggregatedPositionsStorage.GetOrCreateAggregatedPosition(positionsByTradeSideMap.Key,
					positionsBySymbolMap.Key, positionsBySymbolMap.ToArray());
			}
		}

		var id = string.Join(",", positions.Select(position => position.Id.ToString()));
		_logger.Info($"Items added [{id}]");
	}

	public void OnItemsRemoved(IReadOnlyCollection<IPosition> items)
	{
		var items1 = items.ToArray();

		foreach (var positionsByTradeSideMap in items1.GroupBy(position => position.TradeSide))
		{
			foreach (var positionsBySymbolMap in positionsByTradeSideMap.GroupBy(position => position.Symbol))
			{
				// An empty array is passed because only the aggregate for this side and symbol is
				// needed here; the removal itself is deferred rather than immediate.
				var aggregatedPosition = _aggregatedPositionsStorage.GetOrCreateAggregatedPosition(
					positionsByTradeSideMap.Key, positionsBySymbolMap.Key, Array.Empty<IPosition>());

				aggregatedPosition.DeferRemove(positionsBySymbolMap.ToArray());
			}
		}

		var id = string.Join(",", items1.Select(position => position.Id.ToString()));
		_logger.Info($"Items removed [{id}]");
	}

	private void OnAggregatedPositionsItemsRemoved(IReadOnlyCollection<IAggregatedPosition> removedItems)
	{
		ItemsRemoved.Raise();
	}

	private void OnAggregatedPositionsItemsAdded(IReadOnlyCollection<IAggregatedPosition> newItems)
	{
		ItemsAdded.Raise();
	}

	private void OnPositionUpdated(PositionUpdatedArgs args)
	{
		var position = args.Position;

		var aggregatedPositionSource = _aggregatedPositionsStorage.GetAggregatedPositionBySourcePosition(position);
		// Only a trade side change moves a position between aggregates; any other update returns
		// here.
		if (aggregatedPositionSource.TradeSide == position.TradeSide)
		{
			return;
		}
		
		// The position leaves its old aggregate immediately and is then placed into the aggregate
		// for its new side and symbol.
		aggregatedPositionSource.RemoveImmediately(position);

		_aggregatedPositionsStorage.GetOrCreateAggregatedPosition(position.TradeSide, position.Symbol, new []{position});

		_logger.Info($"Item recreated [{position.Id}]");
	}

	public override void Dispose()
	{
		base.Dispose();
		
		_aggregatedPositionsStorage.AggregatedPositions.ItemsAdded -= OnAggregatedPositionsItemsAdded;
		_aggregatedPositionsStorage.AggregatedPositions.ItemsRemoved -= OnAggregatedPositionsItemsRemoved;
		// The storage is disposed here, after the event handlers on its collection are removed.
		_aggregatedPositionsStorage.Dispose();

		_positionRepository.PositionUpdatedEvent.RemoveListener(_positionUpdateEventListener);
		_positionRepository.Positions.ItemsEvents.RemoveListener(this);
	}
}
