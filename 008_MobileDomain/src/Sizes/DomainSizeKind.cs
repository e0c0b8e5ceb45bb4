namespace Mobile.Domain.Sizes
{
    public enum DomainSizeKind
    {
        /// <summary>
        /// One member covers both lots and units; UISizeKind splits them apart.
        /// </summary>
        LotOrUnit,
        Stake
    }
}
