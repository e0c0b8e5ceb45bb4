namespace Mobile.Domain.Sizes
{
    public enum UISizeKind
    {
        Unit,
        Lot,
        Stake,
        /// <summary>
        /// Kept distinct from Stake; DomainSizeKind has no matching member.
        /// </summary>
        FakeStake
    }
}
