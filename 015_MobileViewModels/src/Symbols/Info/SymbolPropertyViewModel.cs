/*
 * Exposes a header and a value that are read on demand from two value sources, and forwards each
 * source's Invalidated event as a PropertyChanged for the matching property. It subscribes in the
 * constructor. On Dispose it unsubscribes and disposes any source that implements IDisposable, so
 * it takes ownership of the sources it is given.
 */
using System;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Symbols.Info
{
    /// <summary>
    /// Reads its header and value from their sources and raises PropertyChanged when either is
    /// invalidated.
    /// </summary>
    public sealed class SymbolPropertyViewModel : ViewModel, ISymbolPropertyViewModel
    {
        private readonly IValueSource<string> _headerValueSource;
        private readonly IValueSource<string> _valueValueSource;

        public SymbolPropertyViewModel(IValueSource<string> headerValueSource, IValueSource<string> valueValueSource)
        {
            _headerValueSource = headerValueSource;
            _valueValueSource = valueValueSource;

            _headerValueSource.Invalidated += OnHeaderInvalidated;
            _valueValueSource.Invalidated += OnValueInvalidated;
        }

        /// <summary>
        /// Read from the source on every get; nothing is cached here.
        /// </summary>
        public string Header => _headerValueSource.Value;

        public string Value => _valueValueSource.Value;

        private void OnHeaderInvalidated() => RaisePropertyChanged(nameof(Header));

        private void OnValueInvalidated() => RaisePropertyChanged(nameof(Value));

        public override void Dispose()
        {
            _headerValueSource.Invalidated -= OnHeaderInvalidated;
            _valueValueSource.Invalidated -= OnValueInvalidated;
            (_headerValueSource as IDisposable)?.Dispose();
            (_valueValueSource as IDisposable)?.Dispose();
            base.Dispose();
        }
    }
}
