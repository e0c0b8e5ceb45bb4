namespace Mobile.ViewModels.Orders.Create.Pending.Strategies
{
    /// <summary>
    /// Where a limit order may be placed: a buy limit below the current ask, a sell limit above the
    /// current bid.
    /// </summary>
    public interface INewLimitOrderStrategy : INewOrderStrategy
    {
    }
}
