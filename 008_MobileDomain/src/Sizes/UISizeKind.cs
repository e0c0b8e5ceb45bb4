/*
 * Four distinct values run from Unit 0 to FakeStake 3. Volume, Money and CP equal Stake 2; Pip and
 * Bc equal FakeStake 3.
 */
namespace Mobile.Domain.Sizes
{
    public enum UISizeKind
    {
        Unit,
        Lot,
        Stake,
        FakeStake,
        Units = Unit,
        Lots = Lot,
        Volume = Stake,
        Money = Stake,
        CP = Stake,
        Pip = FakeStake,
        Bc = FakeStake
    }
}
