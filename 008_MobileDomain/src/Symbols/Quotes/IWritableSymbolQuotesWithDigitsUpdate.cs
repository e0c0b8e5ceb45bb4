/*
 * Writable quotes that can also update the digits and the pip position.
 */
namespace Mobile.Domain.Symbols.Quotes
{
    public interface IWritableSymbolQuotesWithDigitsUpdate : IWritableSymbolQuotes
    {
        void UpdateDigitsInfo(int digits, int pipPosition);
    }
}
