using System;
using System.ComponentModel;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.ViewModels.Symbols
{
    /// <summary>
    /// The current quotes of one symbol: ask, bid, spread, the day's high and low, and a
    /// description of bid and ask. QuotesChanged and HasQuotesChanged tell when they change.
    /// </summary>
    public interface IMobileSymbolQuotesViewModel : INotifyPropertyChanged, IDisposable
    {
        Quote? Ask { get; }

        Quote? Bid { get; }

        decimal? Spread { get; }

        Quote? High { get; }

        Quote? Low { get; }

        bool HasQuotes { get; }

        string BidAskDescription { get; }

        event Action QuotesChanged;

        event Action HasQuotesChanged;
    }
}
