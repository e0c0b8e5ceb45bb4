/*
 * Explicit values run from 0 to 7, so default(AssetType) is Currency.
 */
namespace Mobile.Domain.Symbols
{
    public enum AssetType
    {
        Currency = 0,

        Metals = 1,

        Indices = 2,

        Commodity = 3,

        Stock = 4,

        Strategies = 5,

        Crypto = 6,

        Other = 7
    }
}
