/*
 * Item view models for a symbol selector and the singleton factory that builds them. An item holds
 * either a loaded symbol or only a name; without a symbol it is disabled, reports a pip size of 0,
 * ignores apply requests and matches no symbol. Each item owns the thread-safe status view model
 * it is given and disposes it.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.SymbolStatus;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Controls.SymbolSelector
{
    /// <summary>
    /// One symbol of a selector list; a symbol the list names but could not load is shown disabled
    /// and cannot be applied.
    /// </summary>
    public sealed class SymbolSelectorItemViewModel : ViewModel, ISymbolSelectorItemViewModel
    {
        /// <summary>
        /// Null for an item made by CreateUnavailable.
        /// </summary>
        private readonly ISymbol? _symbol;
        private bool _isChecked;

        public SymbolSelectorItemViewModel(ISymbol? symbol, string title, IThreadSafeValueSourceViewModel<ISymbolStatus> symbolStatus)
        {
            _symbol = symbol;
            Title = title;
            SymbolStatus = symbolStatus;
        }

        public string Title { get; }

        public bool IsChecked
        {
            get => _isChecked;
            set => SetProperty(ref _isChecked, value);
        }

        public bool IsEnabled => _symbol != null;

        public IThreadSafeValueSourceViewModel<ISymbolStatus> SymbolStatus { get; }

        public decimal PipSize => _symbol?.DigitsInfo.PipSize ?? 0m;

        /// <summary>
        /// Does nothing for an unavailable item, so the context keeps its current symbol.
        /// </summary>
        public void ApplySymbolToContext(IContext<ISymbol> context)
        {
            if (_symbol != null)
                context.Value = _symbol;
        }

        /// <summary>
        /// Symbols match by Name; a null otherSymbolModel or an unavailable item gives false.
        /// </summary>
        public bool IsMySymbol(ISymbol otherSymbolModel) => _symbol != null && otherSymbolModel?.Name == _symbol.Name;

        public override void Dispose()
        {
            SymbolStatus.Dispose();
            base.Dispose();
        }
    }

    [Export(InstanceKind.Singleton, typeof(ISymbolSelectorItemViewModelFactory))]
    public sealed class SymbolSelectorItemViewModelFactory : ISymbolSelectorItemViewModelFactory
    {
        private readonly ISymbolStatusValueSourceFactory _symbolStatusValueSourceFactory;

        public SymbolSelectorItemViewModelFactory(ISymbolStatusValueSourceFactory symbolStatusValueSourceFactory)
        {
            _symbolStatusValueSourceFactory = symbolStatusValueSourceFactory;
        }

        /// <summary>
        /// The title is the symbol's own name, and the status follows that symbol.
        /// </summary>
        public ISymbolSelectorItemViewModel Create(ISymbol symbolModel) =>
            new SymbolSelectorItemViewModel(symbolModel, symbolModel.Name, _symbolStatusValueSourceFactory.CreateValueSource(symbolModel).ToThreadSafeViewModel());

        /// <summary>
        /// Uses a constant absent status, since there is no symbol to watch.
        /// </summary>
        public ISymbolSelectorItemViewModel CreateUnavailable(string symbolName) =>
            new SymbolSelectorItemViewModel(null, symbolName, _symbolStatusValueSourceFactory.CreateAbsentConstantValueSource().ToThreadSafeViewModel());
    }
}
