/*
 * Combines several positions of one symbol and side into a single aggregate whose totals are
 * recomputed as the underlying positions change. UpdateValues sums volume, margin, swap,
 * commissions and size, and derives a volume-weighted entry price. InternalRecalculateValues then
 * sums profits and derives a size-weighted estimated close price, its direction and pips, using
 * the Size and EntryPrice just set. The aggregate listens to repository updates, recalculation
 * batches and the aggregated-mode switch, and while that mode is off it skips nearly all
 * calculation. Dispose detaches those listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Events.Simple;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Trend;
using Mobile.Domain.Trade;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.Trading.Positions.Aggregation
{
  public class AggregatedPosition : IAggregatedPosition, IDisposable
  {
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("AggregatedPosition");

    private readonly IAggregatedPositionStateProvider _aggregatedPositionStateProvider;
    private readonly IPipsCalculationService _pipsCalculationService;
    private readonly IPositionRecalculationService _positionRecalculationService;
    private readonly IPositionRepository _positionRepository;
    private readonly SimpleEventListener<PositionUpdatedArgs> _positionUpdatedEventListener;
    private readonly IRepositoryItemsCollection<IPosition> _sourcePositions;
    private readonly ITrendDirectionCalculator _trendDirectionCalculator;
    /// <summary>
    /// This is false until the first recalculation. Before then there is no previous close price to
    /// compare against, so the direction comes from the symbol's quote direction.
    /// </summary>
    private bool _wasEstimatedClosePriceDirectionCalculated;

    public AggregatedPosition(ISymbol symbol, TradeSide tradeSide, IPipsCalculationService pipsCalculationService, IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory, ITrendDirectionCalculator trendDirectionCalculator, IPosition[] positions, IAggregatedPositionStateProvider aggregatedPositionStateProvider, IPositionRepository positionRepository, IPositionRecalculationService positionRecalculationService)
    {
      // An aggregate never starts out empty. If it becomes empty later, that is reported through
      // BecameEmpty.
      if (positions == null || positions.Length == 0)
      {
        throw new ArgumentException(MobileStrings.ValueCannotBeNullOrEmpty, "positions");
      }

      _pipsCalculationService = pipsCalculationService;
      _trendDirectionCalculator = trendDirectionCalculator;
      _aggregatedPositionStateProvider = aggregatedPositionStateProvider;
      _positionRepository = positionRepository;
      _positionRecalculationService = positionRecalculationService;
      _positionUpdatedEventListener = new SimpleEventListener<PositionUpdatedArgs>(OnPositionUpdated);
      _positionRepository.PositionUpdatedEvent.AddListener(_positionUpdatedEventListener);
      _positionRecalculationService.PositionsRecalculated += OnPositionsRecalculated;
      _aggregatedPositionStateProvider.Changed += OnAggregatedPositionStateChanged;

      Symbol = symbol;
      TradeSide = tradeSide;

      _sourcePositions = repositoryItemsCollectionFactory.Create<IPosition>();
      _sourcePositions.AddRange(positions);

      // UpdateValues has to run first, because InternalRecalculateValues divides by the Size it
      // sets and uses its EntryPrice.
      UpdateValues();
      InternalRecalculateValues();
    }

    public TrendDirection EstimatedClosePriceDirection { get; private set; }

    public ISymbol Symbol { get; }
    public TradeSide TradeSide { get; }

    public decimal Quantity { get; private set; }
    public decimal Volume { get; private set; }
    public Size Size { get; private set; }
    public decimal UsedMargin { get; private set; }
    public decimal Swap { get; private set; }
    public Commissions Commissions { get; private set; }
    public decimal? EntryPrice { get; private set; }
    public decimal? EstimatedClosePrice { get; private set; }
    public decimal? Pips { get; private set; }

    public IRepositoryItems<IPosition> SourcePositions
    {
      get
      {
        return _sourcePositions;
      }
    }

    public DateTime OpenTime { get; private set; }
    public DateTime? LastUpdateDateTime { get; private set; }
    public decimal GrossProfit { get; private set; }
    public decimal? NetProfit { get; private set; }
    public ProfitSign GrossProfitSign { get; private set; }
    public ProfitSign NetProfitSign { get; private set; }

    /// <summary>
    /// Ocurrs when the source positions changed.
    /// </summary>
    public event Action Updated;

    /// <summary>
    /// Occurs when the source positions were recalculated.
    /// </summary>
    public event Action Recalculated;

    /// <summary>
    /// Occurs when any source positions are added into the aggregated Position.
    /// </summary>
    public event Action<IAggregatedPosition, IEnumerable<IPosition>> SourcePositionsAdded;

    /// <summary>
    /// Occurs when any source positions are removed from the aggregated Position.
    /// </summary>
    public event Action<IAggregatedPosition, IEnumerable<IPosition>> SourcePositionsRemoved;

    /// <summary>
    /// Occurs when the Aggregated position become empty (There is no any SourcePosition).
    /// </summary>
    public event Action<IAggregatedPosition> BecameEmpty;

    public bool Contains(IPosition position)
    {
      return _sourcePositions.Contains(position);
    }

    public void Add(IPosition[] positions)
    {
      // An empty array changes nothing and raises no events.
      if (positions.Length == 0)
      {
        return;
      }

      _sourcePositions.AddRange(positions);

      UpdateValues();
      InternalRecalculateValues();

      // This is raised after both calculation passes, so handlers already read the new totals.
      SourcePositionsAdded.Raise(this, positions);
    }

    public void DeferRemove(IPosition[] positions)
    {
      // If taking away the given positions would leave the count unchanged, none of them is held.
      // In that case nothing is removed and no event is raised.
      var wasAllPositionsRemoved = _sourcePositions.Except(positions).ToList().Count == _sourcePositions.Count;
      if (wasAllPositionsRemoved)
      {
        return;
      }

      RemovePositionsInternal(positions);
    }

    public void RemoveImmediately(IPosition position)
    {
      RemovePositionsInternal(position);
    }

    private void OnPositionsRecalculated(IEnumerable<IPosition> positions)
    {
      if (positions == null)
      {
        _logger.Info("[XT-10426] OnPositionsRecalculated positions = null");
      }

      if (_sourcePositions == null)
      {
        _logger.Info("[XT-10426] OnPositionsRecalculated _sourcePositions = null");
      }

      // This recalculates when any recalculated position has this aggregate's symbol id, whether
      // or not it is a source position. Only the profit-side values are refreshed here.
      if (positions.Any(position => position.Symbol.Id == Symbol.Id))
      {
        InternalRecalculateValues();
      }
    }

    private void OnPositionUpdated(PositionUpdatedArgs args)
    {
      if (args == null)
      {
        _logger.Info("[XT-10426] OnPositionUpdated args = null");
      }

      if (args.Position == null)
      {
        _logger.Info("[XT-10426] OnPositionUpdated position = null");
      }

      if (_sourcePositions == null)
      {
        _logger.Info("[XT-10426] OnPositionUpdated _sourcePositions = null");
      }

      // An update to a source position refreshes only the summed values from UpdateValues. Profits
      // and the close price are not recomputed on this path.
      if (_sourcePositions.Contains(args.Position))
      {
        UpdateValues();
      }
    }

    /// <summary>
    /// The flag argument is not used. Both passes rerun, and each pass reads the provider's current
    /// state itself.
    /// </summary>
    private void OnAggregatedPositionStateChanged(bool isAggregatedModeEnabled)
    {
      UpdateValues();
      InternalRecalculateValues();
    }

    private void RemovePositionsInternal(params IPosition[] positions)
    {
      if (positions.IsEmpty())
      {
        return;
      }

      _sourcePositions.RemoveRange(positions);
      UpdateValues();
      InternalRecalculateValues();

      // Removed is raised before BecameEmpty, and both are raised after the totals are recomputed,
      // so listeners of an emptied aggregate see a zero size.
      SourcePositionsRemoved.Raise(this, positions);

      if (_sourcePositions.IsEmpty())
      {
        BecameEmpty.Raise(this);
      }
    }

    private void UpdateValues()
    {
      // Commissions and Size are reset even when aggregated mode is off. In that mode they read
      // zero, the other totals keep their last values, and Updated is not raised.
      Commissions = new Commissions(0, 0, 0, null);
      Size = Size.FromVolume(0, 1);

      if (!_aggregatedPositionStateProvider.IsAggregatedModeEnabled)
      {
        return;
      }

      decimal volume = 0;
      decimal usedMargin = 0;
      decimal swap = 0;
      DateTime? openTime = null;
      DateTime? utcLastUpdateTime = null;
      decimal brokerCommission = 0;
      decimal partnerCommission = 0;
      decimal copyTradingCommission = 0;
      // Because the sum is nullable, a single position with a null EntryPrice makes the whole sum
      // null through lifted arithmetic. The average then handed to RoundPrice is null as well.
      decimal? weightedEntryPriceSum = 0;
      Size size = null;

      foreach (IPosition position in _sourcePositions)
      {
        volume += position.Volume;
        usedMargin += position.UsedMargin;
        swap += position.Swap;
        brokerCommission += position.Commissions.BrokerCommission;
        partnerCommission += position.Commissions.PartnerCommission;
        copyTradingCommission += position.Commissions.CopyTradingCommission;
        weightedEntryPriceSum += position.EntryPrice * position.Volume;

        // The size starts from the first position's Size and adds the rest with Size's + operator,
        // rather than rebuilding it from volume.
        if (size == null)
        {
          size = position.Size;
        }
        else
        {
          size += position.Size;
        }

        // OpenTime ends as the earliest open time among the sources, and LastUpdateDateTime as the
        // latest update time.
        if (openTime == null || position.OpenTime < openTime)
        {
          openTime = position.OpenTime;
        }

        if (utcLastUpdateTime == null || position.UtcLastUpdateTime > utcLastUpdateTime)
        {
          utcLastUpdateTime = position.UtcLastUpdateTime;
        }
      }

      Volume = volume;
      UsedMargin = usedMargin;
      Quantity = volume.ToQuantity(Symbol);
      Swap = swap;
      // With no source positions, OpenTime falls back to DateTime's default value.
      OpenTime = openTime ?? default(DateTime);
      LastUpdateDateTime = utcLastUpdateTime;
      Commissions = new Commissions(brokerCommission, partnerCommission, copyTradingCommission, null);
      // Take volumes 1000 at 1.1000 and 3000 at 1.2000. The weighted sum is 1100 + 3600 = 4700,
      // giving 4700 / 4000 = 1.175 before rounding. A zero total volume yields null instead of
      // dividing by zero.
      decimal? entryPriceWithDecimalWeightedAverageRule = volume == 0 ? (decimal?)null : weightedEntryPriceSum / volume;

      EntryPrice = Symbol.DigitsInfo.RoundPrice(entryPriceWithDecimalWeightedAverageRule);
      // The lot-size fallback applies only when there are no source positions, and it produces a
      // zero-volume size.
      Size = size ?? Size.FromVolume(volume, Symbol.LotSize);

      Updated.Raise();
    }

    private void InternalRecalculateValues()
    {
      if (!_aggregatedPositionStateProvider.IsAggregatedModeEnabled)
      {
        return;
      }

      decimal grossProfit = 0;
      // Net profit stays nullable, so one null NetProfit makes the aggregate NetProfit null. A
      // missing GrossProfit, by contrast, counts as zero.
      decimal? netProfit = 0;
      decimal? weightedEstimatedClosePriceSum = 0;

      foreach (IPosition position in _sourcePositions)
      {
        grossProfit += position.Profits.GrossProfit.GetValueOrDefault();
        netProfit += position.Profits.NetProfit;
        // Each close price is weighted by Size.Value and the sum is divided by the aggregate Size
        // from UpdateValues. For example, sizes 1 and 3 at 1.10 and 1.20 give (1.10 + 3.60) / 4 =
        // 1.175. A zero total size yields null.
        weightedEstimatedClosePriceSum += position.EstimatedClosePrice * position.Size.Value;
      }

      decimal dividend = Size.Value;
      decimal? estimatedClosePriceUsingDecimalWeightedAverageRule
        = dividend == 0 ? (decimal?)null : weightedEstimatedClosePriceSum / dividend;

      GrossProfit = grossProfit;
      NetProfit = netProfit;
      GrossProfitSign = grossProfit.ToProfitSign();
      NetProfitSign = netProfit.ToProfitSign();

      // The direction compares the previous EstimatedClosePrice with the new one, so
      // EstimatedClosePrice must be assigned only after this step. On the first run, a buy
      // aggregate takes the symbol's bid direction and a sell aggregate takes the ask direction.
      EstimatedClosePriceDirection = _wasEstimatedClosePriceDirectionCalculated
        ? _trendDirectionCalculator.CalculateTrendDirection(EstimatedClosePrice.ToQuote(Symbol), estimatedClosePriceUsingDecimalWeightedAverageRule.ToQuote(Symbol))
        : (TradeSide == TradeSide.Buy ? Symbol.BidDirection : Symbol.AskDirection);

      _wasEstimatedClosePriceDirectionCalculated = true;

      EstimatedClosePrice = estimatedClosePriceUsingDecimalWeightedAverageRule;

      // Pips stay null unless both the new close price and EntryPrice are known.
      Pips = estimatedClosePriceUsingDecimalWeightedAverageRule != null && EntryPrice != null
        ? _pipsCalculationService.CalculateProfitInPips(TradeSide, EntryPrice.Value, estimatedClosePriceUsingDecimalWeightedAverageRule.Value, Symbol.DigitsInfo.PipSize)
        : (decimal?)null;

      Recalculated.Raise();
    }

    /// <summary>
    /// Detaches all three subscriptions made in the constructor. Without this call, the handlers
    /// stay attached and keep recomputing an aggregate that is no longer in use.
    /// </summary>
    public void Dispose()
    {
      _positionRecalculationService.PositionsRecalculated -= OnPositionsRecalculated;
      _positionRepository.PositionUpdatedEvent.RemoveListener(_positionUpdatedEventListener);
      _aggregatedPositionStateProvider.Changed -= OnAggregatedPositionStateChanged;
    }
  }
}
