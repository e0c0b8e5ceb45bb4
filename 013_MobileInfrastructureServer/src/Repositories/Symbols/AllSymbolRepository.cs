/*
 * Both queries first trigger loading of the light symbol list and wait until both repositories are
 * ready. They then read the enabled ids sorted by SortingNumber and fetch full models from the
 * symbol repository. The all-symbols query asks for every id in one batch. The any-symbol query
 * asks one id at a time until a model passes the enabled check. Changes to the light list and
 * symbol updates are both forwarded as a parameterless SymbolsUpdated, and Dispose removes both
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Async;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Repositories.Symbols
{
    /// <summary>
    /// The enabled symbols of the trading account as full symbols: the ids come from the light
    /// symbol list (loaded on the first query), the symbols from the symbol repository, in the
    /// light symbols' sorting order. SymbolsUpdated follows both.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IAllSymbolRepository))]
    public sealed class AllSymbolRepository : IAllSymbolRepository, IDisposable
    {
        private readonly ILazyLightSymbolRepository _lightSymbolRepository;
        private readonly ISymbolRepository _symbolRepository;

        public AllSymbolRepository(ILazyLightSymbolRepository lightSymbolRepository, ISymbolRepository symbolRepository)
        {
            _lightSymbolRepository = lightSymbolRepository;
            _symbolRepository = symbolRepository;

            _lightSymbolRepository.EnabledSymbols.Changed += RaiseSymbolsUpdated;
            _symbolRepository.SymbolsUpdated += OnSymbolsUpdated;
        }

        public event Action SymbolsUpdated;

        public async Task<IReadOnlyCollection<ISymbol>> GetAllEnabledSymbolsAsync(IPublicCancellationToken cancellationToken)
        {
            var ids = await GetEnabledSymbolIdsAsync(cancellationToken);
            // An account with no enabled light symbols returns an empty array without asking the
            // symbol repository.
            if (ids.Length == 0)
            {
                return Array.Empty<ISymbol>();
            }

            var result = await _symbolRepository.GetSeveralSymbolModelsByIds(ids, cancellationToken);
            // Models the full symbol disables or archives are dropped, even when the light list
            // calls them enabled. The symbol repository returns each requested id at most once, so
            // ToDictionary gets no duplicate keys.
            var byId = result.SymbolModels.Where(IsEnabled).ToDictionary(s => s.Id);
            // Walks the sorted ids rather than the reply, so order follows SortingNumber and
            // missing or filtered ids are skipped. For example, ids [5, 2, 9] with 2 archived give
            // [5, 9].
            return ids.Where(byId.ContainsKey).Select(id => byId[id]).ToArray();
        }

        /// <summary>
        /// The first enabled symbol in sorting order that the server gives; null when there is none.
        /// </summary>
        public async Task<ISymbol> GetAnyEnabledSymbolAsync(IPublicCancellationToken cancellationToken)
        {
            // One request per id, stopping at the first usable model. A failed lookup or a
            // disabled model moves on to the next id.
            foreach (var id in await GetEnabledSymbolIdsAsync(cancellationToken))
            {
                var result = await _symbolRepository.GetSymbolModelById(id, cancellationToken);
                if (result.Succeed && IsEnabled(result.SymbolModel))
                {
                    return result.SymbolModel;
                }
            }

            return null;
        }

        private async Task<long[]> GetEnabledSymbolIdsAsync(IPublicCancellationToken cancellationToken)
        {
            _lightSymbolRepository.LoadItemsIfNeeded();
            await ReadyStatusAsyncAwaiter.ReadyAsync(cancellationToken, _lightSymbolRepository, _symbolRepository);
            return _lightSymbolRepository.EnabledSymbols.OrderBy(s => s.SortingNumber).Select(s => s.Id).ToArray();
        }

        /// <summary>
        /// Both the enabled flag and the archived flag of the full model must allow the symbol.
        /// </summary>
        private static bool IsEnabled(ISymbol symbol) => symbol.IsEnabled && !symbol.IsArchived;

        private void OnSymbolsUpdated(IEnumerable<long> symbolIds) => RaiseSymbolsUpdated();

        private void RaiseSymbolsUpdated() => SymbolsUpdated.Raise();

        public void Dispose()
        {
            _lightSymbolRepository.EnabledSymbols.Changed -= RaiseSymbolsUpdated;
            _symbolRepository.SymbolsUpdated -= OnSymbolsUpdated;
        }
    }
}
