/*
 * Only two distinct values exist: Volume equals Asset (0), and Money equals QuoteAsset (1).
 */
namespace Mobile.Domain.Symbols
{
    public enum MinCommissionType
    {
        Asset,
        QuoteAsset,
        Volume = Asset,
        Money = QuoteAsset,
    }
}
