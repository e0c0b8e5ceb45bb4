/*
 * Returns a small logo for a broker, given its name and title.
 */
namespace Mobile.Domain.Broker
{
    public interface IBrokerLogoRepository
    {
        IBrokerLogo GetSmallLogo(string brokerName, string brokerTitle);
    }
}
