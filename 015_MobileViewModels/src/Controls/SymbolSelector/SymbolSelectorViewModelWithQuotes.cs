/*
 * Keeps a list of symbol items in step with a symbol context. The list is the context's current
 * symbol first, then the value source's symbols, then its failed symbols as unavailable items.
 * Every rebuild, whether triggered by the value source's Invalidated, by the context's
 * ValueChanged or at construction, replaces the whole list, selects its first item and disposes
 * the items it replaced. Picking a different enabled item runs SelectSymbolCommand, which hands
 * that item to the context. Quote changes only refresh the quote text.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Controls.SymbolSelector
{
    /// <summary>
    /// The context's symbol first, then the other symbols of the current watchlist (those that
    /// failed to load shown disabled); choosing one puts it into the context. The quote text is
    /// "bid / ask" of the context's symbol at its digits.
    /// </summary>
    [Export(typeof(ISymbolSelectorViewModelWithQuotes), typeof(ISymbolSelectorViewModel))]
    public sealed class SymbolSelectorViewModelWithQuotes : ViewModel, ISymbolSelectorViewModelWithQuotes
    {
        private readonly ISymbolContext _symbolContext;
        private readonly ISymbolSelectorSymbolsValueSource _symbolsValueSource;
        private readonly ISymbolSelectorItemViewModelFactory _itemFactory;
        private IList<ISymbolSelectorItemViewModel> _symbols = Array.Empty<ISymbolSelectorItemViewModel>();
        private ISymbolSelectorItemViewModel? _selectedSymbol;

        public SymbolSelectorViewModelWithQuotes(ISymbolContext symbolContext,
            Func<ISymbolContext, ISymbolSelectorSymbolsValueSource> symbolsValueSourceFactory,
            ISymbolSelectorItemViewModelFactory itemFactory,
            IMobileRelayCommandFactory mobileRelayCommandFactory)
        {
            _symbolContext = symbolContext;
            _itemFactory = itemFactory;
            // The value source is made for this very context, so this view model owns it and
            // disposes it in Dispose.
            _symbolsValueSource = symbolsValueSourceFactory(symbolContext);
            // The command reads _selectedSymbol when it runs. Can-execute needs a selected item
            // whose IsEnabled is true, so a null selection or an unavailable item cannot be
            // applied.
            SelectSymbolCommand = mobileRelayCommandFactory.Create(() => _selectedSymbol?.ApplySymbolToContext(_symbolContext), () => _selectedSymbol?.IsEnabled == true);
            _symbolsValueSource.Invalidated += RebuildSymbols;
            _symbolContext.ValueChanged += OnSymbolChanged;
            _symbolContext.QuotesChanged += OnQuotesChanged;
            // Runs after the subscriptions above, so the first list and selection already exist
            // when bindings first read them.
            RebuildSymbols();
        }

        public IList<ISymbolSelectorItemViewModel> Symbols => _symbols;

        public ISymbolSelectorItemViewModel? SelectedSymbol
        {
            get => _selectedSymbol;
            set
            {
                // SetProperty returns false for an equal value, and then neither can-execute nor
                // the command is touched.
                if (!SetProperty(ref _selectedSymbol, value))
                    return;
                SelectSymbolCommand.RaiseCanExecuteChanged();
                // The command runs only when the picked item is not the context's current symbol.
                // For example, if the context holds A and the list is A, B, picking B applies B,
                // while picking A back only moves the selection.
                if (value != null && !value.IsMySymbol(_symbolContext.Value))
                    SelectSymbolCommand.Execute();
            }
        }

        public IMobileCommand SelectSymbolCommand { get; }

        public string? SelectedSymbolQuotes
        {
            get
            {
                var symbol = _symbolContext.Value;
                // Gives null when there is no symbol or when either side of the quote is missing,
                // so a half quote is never shown.
                if (symbol?.Bid == null || symbol.Ask == null)
                    return null;
                return $"{symbol.Bid.Value.GetFormattedPrice()} / {symbol.Ask.Value.GetFormattedPrice()}";
            }
        }

        private void RebuildSymbols()
        {
            var old = _symbols;
            var items = new List<ISymbolSelectorItemViewModel>();
            if (_symbolContext.Value != null)
                items.Add(_itemFactory.Create(_symbolContext.Value));
            // A null value from the source counts as an empty list.
            items.AddRange((_symbolsValueSource.Value ?? Array.Empty<ISymbol>()).Select(_itemFactory.Create));
            items.AddRange(_symbolsValueSource.FailedSymbols.Select(_itemFactory.CreateUnavailable));
            _symbols = items;
            // Sets the field directly rather than through the setter, so a rebuild never executes
            // the command. The selection is null when the list comes out empty.
            _selectedSymbol = items.FirstOrDefault();
            RaisePropertyChanged(nameof(Symbols));
            RaisePropertyChanged(nameof(SelectedSymbol));
            SelectSymbolCommand.RaiseCanExecuteChanged();
            // The old items are disposed only after bindings have been told about the new list and
            // selection.
            foreach (var item in old)
                item.Dispose();
        }

        private void OnSymbolChanged()
        {
            RebuildSymbols();
            // A new context symbol also changes the quote text, so both the list and the quotes
            // are refreshed.
            RaisePropertyChanged(nameof(SelectedSymbolQuotes));
        }

        private void OnQuotesChanged(Mobile.Domain.Symbols.QuoteType quoteType) => RaisePropertyChanged(nameof(SelectedSymbolQuotes));

        public override void Dispose()
        {
            _symbolsValueSource.Invalidated -= RebuildSymbols;
            _symbolContext.ValueChanged -= OnSymbolChanged;
            _symbolContext.QuotesChanged -= OnQuotesChanged;
            // Unsubscribing comes first, so a late Invalidated cannot rebuild while the owned
            // source and the items are being disposed.
            _symbolsValueSource.Dispose();
            SelectSymbolCommand.Dispose();
            foreach (var item in _symbols)
                item.Dispose();
            base.Dispose();
        }
    }
}
