/*
 * Keeps running totals of gross profit, net profit and net profit without closing commissions
 * across positions. It updates them incrementally from repository and recalculation events rather
 * than summing on each read. A per-position snapshot lets it subtract exactly what a position last
 * contributed before adding its new values. A received list or a clear resets everything, while
 * opens, closes and recalculations adjust one position at a time. Every handler that changes the
 * totals raises Changed, and Dispose detaches the five subscriptions made in the constructor.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.Domain.Trading.Positions
{
    [Export(typeof(IPositionProfitMonitor))]
    public class PositionProfitMonitor : IPositionProfitMonitor
    {
        private readonly IPositionRecalculationService _positionRecalculationService;
        private readonly IPositionRepository _positionRepository;
        /// <summary>
        /// Holds what each position last added to the totals; after every handler the totals equal
        /// the sum of these entries.
        /// </summary>
        private readonly Dictionary<IPosition, Profits> _profits;
        private decimal _totalGrossProfit;
        private decimal _totalNetProfit;
        private decimal _totalNetProfitWithoutClosingCommissions;

        public PositionProfitMonitor(IPositionRepository positionRepository, IPositionRecalculationService positionRecalculationService)
        {
            _positionRepository = positionRepository;
            _positionRecalculationService = positionRecalculationService;
            _profits = new Dictionary<IPosition, Profits>();

            // Tracking starts with these subscriptions; the constructor does not count positions
            // already in the repository until a list or open event arrives.
            _positionRepository.PositionsListReceived += OnPositionsListReceived;
            _positionRepository.PositionClosed += OnPositionClosed;
            _positionRepository.PositionOpened += OnPositionOpened;
            _positionRepository.Positions.Cleared += OnPositionsCleared;
            _positionRecalculationService.PositionsRecalculated += OnPositionsRecalculated;
        }

        public decimal GetTotalGrossProfit() => _totalGrossProfit;

        public decimal GetTotalNetProfit() => _totalNetProfit;

        public decimal GetTotalNetProfitWithoutClosingCommissions() => _totalNetProfitWithoutClosingCommissions;

        public event Action Changed;

        private void OnPositionsCleared()
        {
            ClearProfits();
            Changed.Raise();
        }

        private void OnPositionsListReceived()
        {
            // Totals are rebuilt from scratch so that positions from an earlier list are not
            // counted twice.
            ClearProfits();

            foreach (var position in _positionRepository.Positions)
            {
                AddProfit(position);
            }

            Changed.Raise();
        }

        private void ClearProfits()
        {
            _totalGrossProfit = 0;
            _totalNetProfit = 0;
            _totalNetProfitWithoutClosingCommissions = 0;
            _profits.Clear();
        }

        private void OnPositionClosed(PositionClosedArgs args)
        {
            var position = args.Position;

            // A close for an untracked position is ignored and raises no Changed.
            if (!_profits.TryGetValue(position, out var profits))
                return;

            _totalGrossProfit -= profits.GrossProfit;
            _totalNetProfit -= profits.NetProfit;
            _totalNetProfitWithoutClosingCommissions -= profits.NetProfitWithoutClosingCommissions;
            _profits.Remove(position);
            Changed.Raise();
        }

        private void OnPositionOpened(IPosition position)
        {
            AddProfit(position);
            Changed.Raise();
        }

        private void OnPositionsRecalculated(IEnumerable<IPosition> positions)
        {
            foreach (var position in positions)
            {
                // A position first seen in a recalculation is added as if it had just opened.
                if (_profits.TryGetValue(position, out var profit))
                {
                    // Example: a net total of 100 with this position's snapshot at 30,
                    // recalculated to 45, becomes 100 - 30 + 45 = 115.
                    _totalGrossProfit -= profit.GrossProfit;
                    _totalNetProfit -= profit.NetProfit;
                    _totalNetProfitWithoutClosingCommissions -= profit.NetProfitWithoutClosingCommissions;

                    // Null profits count as zero, the same rule AddProfit uses.
                    profit.GrossProfit = position.Profits.GrossProfit.GetValueOrDefault();
                    profit.NetProfit = position.Profits.NetProfit.GetValueOrDefault();
                    profit.NetProfitWithoutClosingCommissions = position.Profits.NetProfitWithoutClosingCommissions.GetValueOrDefault();

                    _totalGrossProfit += profit.GrossProfit;
                    _totalNetProfit += profit.NetProfit;
                    _totalNetProfitWithoutClosingCommissions += profit.NetProfitWithoutClosingCommissions;
                }
                else
                    AddProfit(position);
            }

            Changed.Raise();
        }

        private void AddProfit(IPosition position)
        {
            var grossProfit = position.Profits.GrossProfit.GetValueOrDefault();
            var netProfit = position.Profits.NetProfit.GetValueOrDefault();
            var netProfitWithoutClosingCommissions = position.Profits.NetProfitWithoutClosingCommissions.GetValueOrDefault();

            // Dictionary.Add throws ArgumentException for a position that is already tracked.
            _profits.Add(position, new Profits
            {
                GrossProfit = grossProfit,
                NetProfit = netProfit,
                NetProfitWithoutClosingCommissions = netProfitWithoutClosingCommissions
            });

            _totalGrossProfit += grossProfit;
            _totalNetProfit += netProfit;
            _totalNetProfitWithoutClosingCommissions += netProfitWithoutClosingCommissions;
        }

        public void Dispose()
        {
            // Mirrors the constructor's subscriptions, without which the repository and the
            // recalculation service would keep calling this monitor.
            _positionRepository.PositionsListReceived -= OnPositionsListReceived;
            _positionRepository.PositionClosed -= OnPositionClosed;
            _positionRepository.PositionOpened -= OnPositionOpened;
            _positionRepository.Positions.Cleared -= OnPositionsCleared;
            _positionRecalculationService.PositionsRecalculated -= OnPositionsRecalculated;
        }

        /// <summary>
        /// Mutable so that OnPositionsRecalculated can update a snapshot in place without replacing
        /// the dictionary entry.
        /// </summary>
        private sealed class Profits
        {
            public decimal GrossProfit { get; set; }
            public decimal NetProfit { get; set; }
            public decimal NetProfitWithoutClosingCommissions { get; set; }
        }
    }
}
