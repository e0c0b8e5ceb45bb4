/*
 * Presents a symbol's ask, bid, high, low, spread and bid/ask text through calculated fields that
 * cache values read from the symbol. On every quotes change notification from the symbol, all
 * fields are refreshed in a fixed order, and then QuotesChanged is raised. Each field is created
 * with this view model and the name of the property it backs. Dispose stops listening to the
 * symbol.
 */
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Symbols
{
    public class ThreadSafeSymbolQuotesViewModel
        : ViewModel,
            IMobileSymbolQuotesViewModel,
            IQuotesChangedListener
    {
        private readonly ICalculatedField<Quote?> _ask;
        private readonly ICalculatedField<Quote?> _bid;
        private readonly ICalculatedField<string> _bidAskDescription;
        private readonly ICalculatedField<bool> _hasQuotes;
        private readonly ICalculatedField<Quote?> _high;
        private readonly ICalculatedField<Quote?> _low;
        private readonly ICalculatedField<decimal?> _spread;
        private readonly ISymbol _symbol;

        public ThreadSafeSymbolQuotesViewModel(ISymbol symbol)
        {
            _symbol = symbol;
            _ask = CalculatedFields.CreateCalculatedField(
                this,
                nameof(Ask),
                () => _symbol.Ask);
            _bid = CalculatedFields.CreateCalculatedField(
                this,
                nameof(Bid),
                () => _symbol.Bid);
            _high = CalculatedFields.CreateCalculatedField(
                this,
                nameof(High),
                () => _symbol.High);
            _low = CalculatedFields.CreateCalculatedField(
                this,
                nameof(Low),
                () => _symbol.Low);
            // Reads the symbol directly rather than the cached Ask and Bid, so its result does not
            // depend on when those fields were refreshed.
            _hasQuotes = CalculatedFields.CreateCalculatedField(
                this,
                nameof(HasQuotes),
                () => _symbol.Ask != null || _symbol.Bid != null);
            _spread = CalculatedFields.CreateCalculatedField(
                this,
                nameof(Spread),
                CalculateSpread);
            // Reads the cached Bid and Ask properties, so it must be refreshed after them to show
            // current prices.
            _bidAskDescription = CalculatedFields.CreateCalculatedField(
                this,
                nameof(BidAskDescription),
                () => string.Format(MobileStrings.Bid_0_Ask_1, Bid, Ask));
            _symbol.QuotesChangedEvent.AddListener(this);
        }

        public event System.Action QuotesChanged;
        public event System.Action HasQuotesChanged;

        public Quote? Ask => _ask.Value;

        public Quote? Bid => _bid.Value;

        public decimal? Spread => _spread.Value;

        public Quote? High => _high.Value;

        public Quote? Low => _low.Value;

        public bool HasQuotes => _hasQuotes.Value;

        public string BidAskDescription => _bidAskDescription.Value;

        /// <summary>
        /// Refreshes before raising QuotesChanged so that subscribers read the new values.
        /// </summary>
        public void OnQuotesChanged(IQuoteChangedFlags a)
        {
            UpdateQuotes();
            QuotesChanged?.Invoke();
        }

        /// <summary>
        /// Ask and Bid come before Spread and the description, since both of those read the cached
        /// Ask and Bid values.
        /// </summary>
        private void UpdateQuotes()
        {
            _ask.Refresh();
            _bid.Refresh();
            _spread.Refresh();
            _hasQuotes.Refresh();
            _high.Refresh();
            _low.Refresh();
            _bidAskDescription.Refresh();
        }

        /// <summary>
        /// Gives null unless both quotes are present. Otherwise Ask minus Bid is converted with
        /// ToPips; for example, an ask of 1.1012 and a bid of 1.1010 give a difference of 0.0002
        /// before conversion.
        /// </summary>
        private decimal? CalculateSpread()
        {
            if (!HasQuotes || !Ask.HasValue || !Bid.HasValue)
                return null;
            return (Ask.Value - Bid.Value).ToPips();
        }

        public override void Dispose()
        {
            _symbol.QuotesChangedEvent.RemoveListener(this);
            base.Dispose();
        }
    }
}
