/*
 * Resolves the symbol of every chart in the chart repository once the symbol repository is ready.
 * Charts are processed one at a time in collection order, and each lookup is awaited before the
 * next starts. Found symbols and failed names are collected separately and returned together; a
 * failure never stops the loop.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Symbols
{
    [Export(InstanceKind.Singleton, typeof(IWorkspaceSymbolsLoader))]
    public class WorkspaceSymbolsLoader : IWorkspaceSymbolsLoader
    {
        private readonly IChartRepository _chartRepository;
        private readonly ISymbolRepository _symbolRepository;

        public WorkspaceSymbolsLoader(
            IChartRepository chartRepository,
            ISymbolRepository symbolRepository)
        {
            _chartRepository = chartRepository;
            _symbolRepository = symbolRepository;
        }

        public async Task<(IReadOnlyCollection<ISymbol>, IReadOnlyCollection<string>)> LoadAsync(
            IPublicCancellationToken publicCancellationToken)
        {
            // No lookup starts before the symbol repository reports ready.
            await _symbolRepository.ReadyAsync(publicCancellationToken);

            var symbols = new List<ISymbol>();
            var failedSymbolNames = new List<string>();

            foreach (var chart in _chartRepository.Charts)
            {
                // When metadata is present, its symbol name overrides the chart's own.
                var symbolName = chart.Metadata is null ? chart.SymbolName : chart.Metadata.SymbolName;
                var result = await _symbolRepository
                    .GetSymbolModelByName(symbolName, publicCancellationToken);

                // There is no de-duplication, so charts that share a symbol name add that symbol,
                // or that failed name, once per chart.
                if (result.Succeed)
                    symbols.Add(result.SymbolModel.NotNull());
                else
                    failedSymbolNames.Add(symbolName);
            }

            return (symbols, failedSymbolNames);
        }
    }
}
