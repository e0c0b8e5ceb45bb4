/*
 * Gives the status of whatever symbol the context currently holds by delegating to an inner
 * per-symbol status source. When the context's symbol changes, the old inner source is
 * unsubscribed and disposed, a new one is built from the factory, and this source invalidates
 * itself so the next read recomputes. Invalidations of the inner source are forwarded the same
 * way. The _isDisposed flag makes Dispose run only once and stops symbol changes that arrive after
 * disposal from building new inner sources.
 */
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols.SymbolStatus;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Symbols.Status
{
    /// <summary>
    /// Reads the status of the symbol currently in the context. The per-symbol status source is
    /// rebuilt on every symbol change; a context without a symbol gives the constant Absent status.
    /// </summary>
    [Export(InstanceKind.InstancePerDependency, typeof(ISymbolStatusValueSource))]
    public class SymbolStatusValueSource : ValueSourcePerDependency<ISymbolStatus>, ISymbolStatusValueSource
    {
        private readonly ISymbolContext _symbolContext;
        private readonly ISymbolStatusValueSourceFactory _symbolStatusValueSourceFactory;
        /// <summary>
        /// Never null after construction; it is replaced on every symbol change.
        /// </summary>
        private IValueSourcePerDependency<ISymbolStatus> _innerValueSource;
        private bool _isDisposed;

        public SymbolStatusValueSource(ISymbolContext symbolContext,
                                       ISymbolStatusValueSourceFactory symbolStatusValueSourceFactory)
            : base(ThreadKind.Any)
        {
            _symbolContext = symbolContext;
            _symbolStatusValueSourceFactory = symbolStatusValueSourceFactory;

            _symbolContext.ValueChanged += OnSymbolChanged;

            InitializeInnerValueSource();
        }

        private void OnSymbolChanged()
        {
            // Without this check, an event arriving after Dispose would create an inner source
            // that is never disposed.
            if (_isDisposed)
                return;

            DisposeInnerValueSource();
            InitializeInnerValueSource();
            // The cached status belongs to the previous symbol.
            Invalidate();
        }

        private void InitializeInnerValueSource()
        {
            var symbol = _symbolContext.Value;
            _innerValueSource = symbol != null
                ? _symbolStatusValueSourceFactory.CreateValueSource(symbol)
                : _symbolStatusValueSourceFactory.CreateAbsentConstantValueSource();
            // Forwarding inner invalidations keeps the cached value current while the symbol stays
            // the same.
            _innerValueSource.Invalidated += OnInnerValueSourceInvalidated;
        }

        private void DisposeInnerValueSource()
        {
            _innerValueSource.Invalidated -= OnInnerValueSourceInvalidated;
            _innerValueSource.Dispose();
        }

        private void OnInnerValueSourceInvalidated()
        {
            Invalidate();
        }

        protected override ISymbolStatus CalculateValue()
        {
            // Example: for a context with no symbol, the inner source is the Absent constant, so
            // this returns that status until a symbol arrives.
            return _innerValueSource.Value;
        }

        public override void Dispose()
        {
            if (_isDisposed)
                return;

            _isDisposed = true;
            _symbolContext.ValueChanged -= OnSymbolChanged;
            DisposeInnerValueSource();
            base.Dispose();
        }
    }
}
