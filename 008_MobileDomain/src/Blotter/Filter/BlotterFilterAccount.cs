/*
 * Record identifying an account by trader login, broker name and environment, with value equality.
 */
namespace Mobile.Domain.Blotter.Filter
{
    public record BlotterFilterAccount(long TraderLogin, string BrokerName, string Environment);
}
