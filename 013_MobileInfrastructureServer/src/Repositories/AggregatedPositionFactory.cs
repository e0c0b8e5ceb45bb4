/*
 * Builds aggregated positions by passing six services, injected once and shared by every instance
 * it creates, to the AggregatedPosition constructor together with the symbol, trade side and
 * positions given per call. It keeps no other state, so each Create call returns a new,
 * independent aggregate.
 */
using Core.Container;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Trend;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Aggregation;

namespace Mobile.Infrastructure.Server.Repositories;

[Export(typeof(IAggregatedPositionFactory))]
public class AggregatedPositionFactory: IAggregatedPositionFactory
{
	private readonly IAggregatedPositionStateProvider _aggregatedPositionStateProvider;
	private readonly IPipsCalculationService _pipsCalculationService;
	private readonly IPositionRecalculationService _positionRecalculationService;
	private readonly IPositionRepository _positionRepository;
	private readonly IRepositoryItemsCollectionFactory _repositoryItemsCollectionFactory;
	private readonly ITrendDirectionCalculator _trendDirectionCalculator;

	public AggregatedPositionFactory(IPipsCalculationService pipsCalculationService, 
		IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory, ITrendDirectionCalculator trendDirectionCalculator, IAggregatedPositionStateProvider aggregatedPositionStateProvider, IPositionRepository positionRepository, IPositionRecalculationService positionRecalculationService)
	{
		_pipsCalculationService = pipsCalculationService;
		_repositoryItemsCollectionFactory = repositoryItemsCollectionFactory;
		_trendDirectionCalculator = trendDirectionCalculator;
		_aggregatedPositionStateProvider = aggregatedPositionStateProvider;
		_positionRepository = positionRepository;
		_positionRecalculationService = positionRecalculationService;
	}

	/// <summary>
	/// Does no grouping or checking: the positions array is passed through as given, and nothing
	/// here verifies that they match symbolModel and tradeSide.
	/// </summary>
	public IAggregatedPosition Create(ISymbol symbolModel, TradeSide tradeSide,
		IPosition[] positions)
	{
		return new Mobile.Domain.Trading.Positions.Aggregation.AggregatedPosition(symbolModel, tradeSide, _pipsCalculationService,
			_repositoryItemsCollectionFactory, _trendDirectionCalculator, positions, _aggregatedPositionStateProvider, _positionRepository, _positionRecalculationService);
	}
}
