namespace Mobile.Domain.ProfileManagement.Enums
{
    /// <summary>
    /// Seven ranges, from Range1 = 0 to Range7 = 6.
    /// </summary>
    public enum TotalEstimatedNetWorth
    {
        Range1,
        Range2,
        Range3,
        Range4,
        Range5,
        Range6,
        Range7
    }
}
