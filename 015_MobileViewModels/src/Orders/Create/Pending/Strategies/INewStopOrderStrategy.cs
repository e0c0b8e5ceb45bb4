namespace Mobile.ViewModels.Orders.Create.Pending.Strategies
{
    /// <summary>
    /// Where a stop order may be placed: a buy stop above the current ask, a sell stop below the
    /// current bid.
    /// </summary>
    public interface INewStopOrderStrategy : INewOrderStrategy
    {
    }
}
