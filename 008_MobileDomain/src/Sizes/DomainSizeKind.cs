/*
 * There are only two distinct values, LotOrUnit 0 and Stake 1; every other name aliases one of
 * them.
 */
namespace Mobile.Domain.Sizes
{
    public enum DomainSizeKind
    {
        LotOrUnit,
        Stake,
        Units = LotOrUnit,
        Maximum = Stake,
        Volume = LotOrUnit,
        EquityOrQuantity = LotOrUnit,
        ByVolume = LotOrUnit,
        ByStake = Stake
    }
}
