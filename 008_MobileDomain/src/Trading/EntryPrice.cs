/*
 * Wraps an optional decimal price as an immutable value, where null means there is no price.
 */
namespace Mobile.Domain.Trading
{
    public readonly struct EntryPrice
    {
        public EntryPrice(decimal? value)
        {
            Value = value;
        }

        public decimal? Value { get; }
    }
}
