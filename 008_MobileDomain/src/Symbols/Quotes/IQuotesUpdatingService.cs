/*
 * Service with an explicit initialization call and with events raised before and after quotes
 * change.
 */
using System;

namespace Mobile.Domain.Symbols.Quotes
{
    public interface IQuotesUpdatingService
    {
        void EnsureInitialized();

        event Action<ISpotQuote> BeforeQuotesChanged;

        event Action<AfterQuotesChangedEventArgs> AfterQuotesChanged;
    }
}
