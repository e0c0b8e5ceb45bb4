namespace Mobile.Domain.Bonuses
{
    /// <summary>
    /// What a bonus is converted by: traded balance volume or a fixed number of lots.
    /// </summary>
    public enum BonusConversionType
    {
        Balance,
        LotsFixed
    }
}
