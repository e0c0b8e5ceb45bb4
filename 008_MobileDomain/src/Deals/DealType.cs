namespace Mobile.Domain.Deals
{
    /// <summary>
    /// Market is 0 and is the default value.
    /// </summary>
    public enum DealType : int
    {
        Market,
        Limit
    }
}
