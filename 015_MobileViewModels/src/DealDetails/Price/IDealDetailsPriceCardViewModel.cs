/*
 * Price card for a deal, with entry, opposite, opening, closing and spot prices as text,
 * visibility flags and an entry-price click command. Initialize is async and takes a cancellation
 * token. The closing price and its source may be null.
 */
using Core.Binding.Core;
using Core.Tools.Cancellation;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.DealDetails.Price;

public interface IDealDetailsPriceCardViewModel : IViewModel, IDisposable
{
    string EntryPrice { get; }
    string EntryPriceSource { get; }
    string OppositeEntryPrice { get; }
    string OpeningPrice { get; }
    string? ClosingPrice { get; }
    string? ClosingPriceSource { get; }
    string OppositeClosingPrice { get; }
    string SpotPrice { get; }
    bool IsSpotPriceVisible { get; }
    bool IsOpeningPriceVisible { get; }
    bool IsClosingPriceVisible { get; }
    bool IsEntryPriceVisible { get; }
    IMobileCommand EntryPriceClickCommand { get; }
    Task Initialize(IPublicCancellationToken token);
}
