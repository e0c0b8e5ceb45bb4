/*
 * Record with value equality that holds a broker's simplified name and its short title.
 */
namespace Mobile.Domain.Repositories
{
    public record BrokerTitle(string ImmutableSimplifiedName, string BrokerTitleShort);
}
