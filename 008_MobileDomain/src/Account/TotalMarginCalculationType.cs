namespace Mobile.Domain.Account
{
    /// <summary>
    /// How the margins of the buy and sell sides of one symbol are combined into the used margin.
    /// </summary>
    public enum TotalMarginCalculationType
    {
        Max,
        Sum,
        Net,
        None,
        ByMaxLoss,
        OnlyForOppositeDirection
    }
}
