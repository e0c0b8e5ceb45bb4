/*
 * Keeps every position in the repository's collection supplied with calculated spot values and
 * profits. New positions come from the preview-added event and from those already present at
 * construction. They are registered with this service's recalculated-positions storage and
 * recalculated straight away, without raising PositionsRecalculated. Afterwards the storage
 * reports positions whose inputs changed, the scheduler batches them, and each batch is
 * recalculated and announced through PositionsRecalculated. Removed positions are taken out of
 * both the scheduler and the storage.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.Infrastructure.Server.Repositories.Positions.Calculations
{
    [Export(typeof(IPositionRecalculationService), InstanceKind.Single)]
    public class PositionRecalculationService : IPositionRecalculationService, IDisposable
    {
        public event Action<IEnumerable<IPosition>> PositionsRecalculated;

        #region fields

        readonly Lazy<IDepositAssetDigitsEagerValueSource> _depositAssetDigitsEagerValueSource;
        readonly Lazy<IDepositAssetProvider> _depositAssetProvider;
        readonly IPositionProfitsCalculationService _positionProfitsCalculationService;
        readonly IPositionRecalculationScheduler _positionRecalculationScheduler;
        readonly IPositionRepository _positionRepository;

        readonly IRecalculatedPositionsStorage _recalculatedPositionsStorage;

        #endregion

        #region constructors

        public PositionRecalculationService(IPositionRepository positionRepository,
            IPositionProfitsCalculationService positionProfitsCalculationService,
            Func<IPositionRecalculationScheduler> positionScheduledRecalculationServiceFactory,
            Func<IRecalculatedPositionsStorage> recalculatedPositionsStorageFactory,
            Lazy<IDepositAssetDigitsEagerValueSource> depositAssetDigitsEagerValueSource,
            Lazy<IDepositAssetProvider> depositAssetProvider)
        {
            _positionRepository = positionRepository;
            _positionProfitsCalculationService = positionProfitsCalculationService;
            _depositAssetDigitsEagerValueSource = depositAssetDigitsEagerValueSource;
            _depositAssetProvider = depositAssetProvider;
            _positionRecalculationScheduler = positionScheduledRecalculationServiceFactory();
            _recalculatedPositionsStorage = recalculatedPositionsStorageFactory();

            _positionRepository.PreviewPositionsAdded += OnPreviewPositionAdded;
            _positionRepository.Positions.ItemsRemoved += OnPositionsRemoved;
            _recalculatedPositionsStorage.RecalculationNeeded += OnPositionRecalculationNeeded;
            _positionRecalculationScheduler.Recalculate += OnRecalculatePositions;

            // Positions present at construction never reach OnPreviewPositionAdded, because that
            // handler was only just attached, so they are registered here.
            if (_positionRepository.Positions.Count > 0)
            {
                AddPositions(_positionRepository.Positions);
            }
        }

        #endregion

        #region methods

        void OnRecalculatePositions(IEnumerable<IPosition> positions)
        {
            RecalculateAndRaiseEvent(positions);
        }

        void OnPositionRecalculationNeeded(IPosition position)
        {
            _positionRecalculationScheduler.Schedule(position);
        }

        void OnPreviewPositionAdded(IReadOnlyCollection<IPosition> positions)
        {
            AddPositions(positions);
        }

        void AddPositions(IReadOnlyCollection<IPosition> positions)
        {
            // The storage must hold the position before recalculation, because
            // GetSpotValuesForPosition throws KeyNotFoundException for a position that was never
            // added.
            _recalculatedPositionsStorage.Add(positions);
            RecalculatePositions(positions);
        }

        void OnPositionsRemoved(IEnumerable<IPosition> removedPositions)
        {
            // Materialized because the removed positions are enumerated twice, once for the
            // scheduler and once by the storage.
            var removedPositionsArray = removedPositions.ToArray();

            foreach (var position in removedPositionsArray)
            {
                _positionRecalculationScheduler.Remove(position);
            }

            _recalculatedPositionsStorage.Remove(removedPositionsArray);
        }

        /// <summary>
        /// Path for scheduled batches: the array is taken once, so the same positions that are
        /// recalculated are the ones reported to PositionsRecalculated listeners.
        /// </summary>
        void RecalculateAndRaiseEvent(IEnumerable<IPosition> positions)
        {
            var positionsArray = positions.ToArray();
            RecalculatePositions(positionsArray);
            PositionsRecalculated.Raise(positionsArray);
        }

        void RecalculatePositions(IEnumerable<IPosition> positions)
        {
            // Deposit digits and deposit asset readiness are read once per call and shared by
            // every position in the batch; the Lazy wrappers are resolved on the first
            // recalculation.
            var depositAssetDigits = _depositAssetDigitsEagerValueSource.Value;
            var isDepositAssetReady = _depositAssetProvider.Value.IsReady;

            foreach (var position in positions)
            {
                var spotValues = _recalculatedPositionsStorage.GetSpotValuesForPosition(position);

                // While the deposit asset is not ready, the conversion fee rate is zero. Otherwise
                // it is derived from the symbol's quote asset, the deposit asset and the
                // position's own PnlConversionFeeRate.
                var pnlConversionFeeRate = isDepositAssetReady
                    ? _positionProfitsCalculationService.CalculateConversionFeeRate(position.Symbol.QuoteAsset, _depositAssetProvider.Value.DepositAsset, position.PnlConversionFeeRate)
                    : decimal.Zero;

                // Profits use the estimated close price from the stored spot values, and spot
                // values and profits are written back to the position in one call.
                var profits =
                    _positionProfitsCalculationService.CalculateProfits(
                        position, depositAssetDigits.Value, spotValues.EstimatedClosePrice, pnlConversionFeeRate);

                position.UpdateCalculatedValues(spotValues, profits);
            }
        }

        #endregion
        
        #region IDisposable members

        /// <summary>
        /// Detaches every handler attached in the constructor, then disposes the scheduler.
        /// </summary>
        public void Dispose()
        {
            _positionRepository.PreviewPositionsAdded -= OnPreviewPositionAdded;
            _positionRepository.Positions.ItemsRemoved -= OnPositionsRemoved;
            _recalculatedPositionsStorage.RecalculationNeeded -= OnPositionRecalculationNeeded;
            _positionRecalculationScheduler.Recalculate -= OnRecalculatePositions;
            _positionRecalculationScheduler.Dispose();
        }

        #endregion
    }
}
