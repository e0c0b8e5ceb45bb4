/*
 * Cycles through a set of symbols, raising RefreshSymbolModel for one at a time and waiting for
 * the caller to call TryMoveNext before going on. A round starts when the restart timer ticks: the
 * queue is filled from the set, and the symbol at its head counts as being refreshed until
 * TryMoveNext dequeues it. When the queue runs out and symbols remain, the restart timer begins
 * another round after its delay. While the connection speed is not normal, moving on is postponed
 * by the slow connection timer and then retried.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools;
using Core.Tools.Timers;
using Core.Tools.Timers.ActiveStateMainThreadTimer;
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols.MarketDepth.Cached;
using Core.Tools.Extensions;

namespace Mobile.Domain.Symbols.MarketDepth
{
    [Export(InstanceKind.MultipleInstances, typeof(IRefreshMarketDepthLoop))]
    public class RefreshMarketDepthLoop : IRefreshMarketDepthLoop
    {
        private readonly IActiveStateMainThreadTimer _loopRestartTimer;
        private readonly IMarketDataConnectionSpeedMonitor _marketDataConnectionSpeedMonitor;
        private readonly IActiveStateMainThreadTimer _slowConnectionDelayTimer;

        /// <summary>
        /// Symbols currently wanted; removals take effect lazily, because queued symbols missing
        /// from this set are skipped.
        /// </summary>
        private readonly HashSet<ISymbol> _refreshedSymbols = new();
        /// <summary>
        /// Order of the current round; its head is the symbol whose refresh is in progress.
        /// </summary>
        private readonly Queue<ISymbol> _refreshedSymbolsQueue = new();

        public RefreshMarketDepthLoop(
            IMarketDataConnectionSpeedMonitor marketDataConnectionSpeedMonitor,
            IActiveStateMainThreadTimerFactory activeStateMainThreadTimerFactory,
            IRefreshMarketDepthDelayProvider refreshMarketDepthDelayProvider
        ) {
            _marketDataConnectionSpeedMonitor = marketDataConnectionSpeedMonitor;

            _loopRestartTimer       = activeStateMainThreadTimerFactory.Create(ScheduleMode.OnceSinceLastTime);
            _slowConnectionDelayTimer = activeStateMainThreadTimerFactory.Create(ScheduleMode.OnceSinceLastTime);

            _loopRestartTimer.Interval       = refreshMarketDepthDelayProvider.RestartDelay;
            _slowConnectionDelayTimer.Interval = refreshMarketDepthDelayProvider.SlowConnectionWaitDelay;

            _loopRestartTimer.Tick       += OnLoopRestartTimerTick;
            _slowConnectionDelayTimer.Tick += OnSlowConnectionDelayTimerTick;
        }

        public void AddSymbol(ISymbol symbolModel)
        {
            _refreshedSymbols.Add(symbolModel);

            // Adding the first symbol starts the restart timer, which begins the first round after
            // its delay.
            if (_refreshedSymbols.Count == 1)
            {
                _loopRestartTimer.Start();
            }
        }

        public void RemoveSymbol(ISymbol symbolModel) => _refreshedSymbols.Remove(symbolModel);

        public void Clear()
        {
            // Stopping both timers and emptying both collections leaves the loop idle until
            // AddSymbol is called again.
            _slowConnectionDelayTimer.Stop();
            _loopRestartTimer.Stop();

            _refreshedSymbols.Clear();
            _refreshedSymbolsQueue.Clear();
        }

        public event Action<ISymbol>? RefreshSymbolModel;

        public void TryMoveNext()
        {
            if (_marketDataConnectionSpeedMonitor.ConnectionSpeed == ConnectionSpeed.Normal)
            {
                // Example with symbols A and B: a round raises A; TryMoveNext dequeues A and
                // raises B; the next call dequeues B, finds the queue empty and starts the restart
                // timer.
                TryDequeueTopSymbolModel();
                TryRefreshNextSymbolModel();
                return;
            }

            // Nothing is dequeued here, so the in-progress symbol stays at the head until a
            // retried TryMoveNext sees a normal connection.
            _slowConnectionDelayTimer.Start();
        }

        private void OnSlowConnectionDelayTimerTick()
        {
            // Stopping before retrying lets TryMoveNext start this timer again if the connection
            // is still slow.
            _slowConnectionDelayTimer.Stop();

            TryMoveNext();
        }

        private void TryRefreshNextSymbolModel()
        {
            if (TryGetNextSymbolModelForRefresh() is not { } nextModel)
            {
                // An exhausted queue ends the round; a new one is scheduled only if any symbols
                // remain.
                StartLoopRestartTimerIfNeeded();
                return;
            }

            RefreshSymbolModel.Raise(nextModel);
        }

        private void StartLoopRestartTimerIfNeeded()
        {
            if (_refreshedSymbols.Count > 0)
            {
                _loopRestartTimer.Start();
            }
        }

        private void OnLoopRestartTimerTick()
        {
            _loopRestartTimer.Stop();

            // All symbols may have been removed during the delay, in which case the loop stays
            // idle until AddSymbol.
            if (_refreshedSymbols.Count > 0)
            {
                RestartRefreshLoop();
            }
        }

        private void RestartRefreshLoop()
        {
            InitializeSymbolsQueue();

            TryRefreshNextSymbolModel();
        }

        private void InitializeSymbolsQueue()
        {
            foreach (var symbolModel in _refreshedSymbols)
            {
                _refreshedSymbolsQueue.Enqueue(symbolModel);
            }
        }

        private ISymbol? TryGetNextSymbolModelForRefresh()
        {
            while (_refreshedSymbolsQueue.Count > 0)
            {
                // Peek rather than Dequeue: the returned symbol stays at the head until
                // TryMoveNext removes it.
                var model = _refreshedSymbolsQueue.Peek();

                if (_refreshedSymbols.Contains(model))
                {
                    return model;
                }

                _refreshedSymbolsQueue.Dequeue();
            }

            return null;
        }

        private void TryDequeueTopSymbolModel()
        {
            if (_refreshedSymbolsQueue.Count == 0)
            {
                return;
            }

            _refreshedSymbolsQueue.Dequeue();
        }

        public void Dispose()
        {
            _loopRestartTimer.Tick       -= OnLoopRestartTimerTick;
            _slowConnectionDelayTimer.Tick -= OnSlowConnectionDelayTimerTick;

            _slowConnectionDelayTimer.Dispose();
            _loopRestartTimer.Dispose();
        }
    }
}
