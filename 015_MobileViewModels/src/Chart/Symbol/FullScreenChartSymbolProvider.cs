/*
 * Resolves a symbol name into a symbol model for the full-screen chart and raises Changed when the
 * resolved symbol changes. SetSymbolName and repository readiness changes both start the same
 * update operation, which reads the latest stored name and clears the symbol when it is null.
 * Otherwise the operation looks the name up in the repository. A lookup that is skipped or fails
 * leaves the previous symbol in place. Dispose unsubscribes from the repository and disposes the
 * operation.
 */
using System;
using System.Threading.Tasks;

using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Async;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Chart.Symbol
{
    [Export(typeof(IFullScreenChartSymbolProvider), typeof(IFullScreenChartSymbolSetter))]
    public class FullScreenChartSymbolProvider : IFullScreenChartSymbolProvider, IFullScreenChartSymbolSetter, IDisposable
    {
        readonly ISymbolRepository _symbolRepository;
        readonly ISingularAsyncOperation _updateSymbolOperation;

        ISymbol? _symbol;
        string? _symbolName;

        public FullScreenChartSymbolProvider(ISymbolRepository symbolRepository, ISingularAsyncOperationFactory singularAsyncOperationFactory)
        {
            _symbolRepository = symbolRepository;
            _updateSymbolOperation = singularAsyncOperationFactory.Create("FullScreenChartSymbolProvider", UpdateSymbol);
            _symbolRepository.IsReadyChanged += OnSymbolRepositoryReadyChanged;
        }

        public ISymbol? Symbol
        {
            get => _symbol;
            private set
            {
                // Assigning the same instance again raises no Changed event.
                if (_symbol == value)
                    return;
                _symbol = value;
                Changed?.Raise();
            }
        }

        public event Action? Changed;

        public void SetSymbolName(string? name)
        {
            _symbolName = name;
            _updateSymbolOperation.Start();
        }

        void OnSymbolRepositoryReadyChanged()
        {
            _updateSymbolOperation.Start();
        }

        async Task UpdateSymbol(IPublicCancellationToken publicCancellationToken)
        {
            // Reads the field once so the null check and the lookup use the same name.
            var symbolName = _symbolName;
            if (symbolName == null)
            {
                Symbol = null;
                return;
            }

            // Returns without touching Symbol; OnSymbolRepositoryReadyChanged starts the operation
            // again when readiness changes, which retries the lookup.
            if (_symbolRepository.IsNotReady())
                return;

            var operationResult = await _symbolRepository.GetSymbolModelByName(symbolName, publicCancellationToken);

            if (!operationResult.Succeed)
                return;

            Symbol = operationResult.SymbolModel;
        }

        public void Dispose()
        {
            _symbolRepository.IsReadyChanged -= OnSymbolRepositoryReadyChanged;
            _updateSymbolOperation.Dispose();
        }
    }
}
