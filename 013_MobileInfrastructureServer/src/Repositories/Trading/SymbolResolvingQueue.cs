using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;

namespace Mobile.Infrastructure.Server.Repositories.Trading
{
    /// <summary>
    /// Runs server messages that refer to symbols in the order they arrived: each step waits for its
    /// symbols, and a step whose symbols came early still waits for the steps before it. Clear drops
    /// the steps not yet run (a lost connection), so a late lookup applies nothing.
    /// </summary>
    public sealed class SymbolResolvingQueue
    {
        private readonly ISymbolRepository _symbolRepository;
        private readonly Queue<Step> _steps = new Queue<Step>();

        public SymbolResolvingQueue(ISymbolRepository symbolRepository)
        {
            _symbolRepository = symbolRepository;
        }

        public bool IsEmpty => _steps.Count == 0;

        /// <summary>
        /// The step receives the symbols found, by id; a symbol that could not be found is missing
        /// from it.
        /// </summary>
        public void Enqueue(IEnumerable<long> symbolIds, Action<IReadOnlyDictionary<long, ISymbol>> apply)
        {
            var ids = symbolIds.Distinct().ToArray();
            var step = new Step(apply);
            _steps.Enqueue(step);
            if (ids.Length == 0)
            {
                step.Complete(new Dictionary<long, ISymbol>());
                RunReadySteps();
                return;
            }

            var promise = _symbolRepository.GetSeveralSymbolModelsByIds(ids, PublicCancellationToken.None);
            // A promise that already has its result calls back at once and is never cancelled.
            if (promise is not Promise<GetSeveralSymbolModelsPromiseResult> { IsCompleted: true })
            {
                promise.Cancelled += () => OnLookedUp(step, null);
            }

            promise.Completed += result => OnLookedUp(step, result);
        }

        public void Clear()
        {
            foreach (var step in _steps)
            {
                step.IsDropped = true;
            }

            _steps.Clear();
        }

        private void OnLookedUp(Step step, GetSeveralSymbolModelsPromiseResult result)
        {
            var symbols = new Dictionary<long, ISymbol>();
            if (result != null)
            {
                foreach (var symbol in result.SymbolModels)
                {
                    symbols[symbol.Id] = symbol;
                }
            }

            // The steps change repositories that belong to the main thread.
            var dispatcher = InfrastructureServices.MainThreadDispatcher;
            if (!ThreadAssert.IsOnMainThread && dispatcher != null)
            {
                _ = dispatcher.ExecuteAsync(() => CompleteAndRun(step, symbols), nameof(SymbolResolvingQueue));
                return;
            }

            CompleteAndRun(step, symbols);
        }

        private void CompleteAndRun(Step step, IReadOnlyDictionary<long, ISymbol> symbols)
        {
            if (step.IsDropped)
            {
                return;
            }

            step.Complete(symbols);
            RunReadySteps();
        }

        private void RunReadySteps()
        {
            while (_steps.Count > 0 && _steps.Peek().Symbols != null)
            {
                var step = _steps.Dequeue();
                step.Apply(step.Symbols);
            }
        }

        private sealed class Step
        {
            public Step(Action<IReadOnlyDictionary<long, ISymbol>> apply)
            {
                Apply = apply;
            }

            public Action<IReadOnlyDictionary<long, ISymbol>> Apply { get; }

            public IReadOnlyDictionary<long, ISymbol> Symbols { get; private set; }

            public bool IsDropped { get; set; }

            public void Complete(IReadOnlyDictionary<long, ISymbol> symbols) => Symbols = symbols;
        }
    }
}
