/*
 * Declares lookup of an IBrokerLogo by resource name.
 */
using Mobile.Domain.Broker;

namespace Mobile.Infrastructure.Broker
{
    public interface IImageFromCommonResourcesProvider
    {
        IBrokerLogo Get(string resourceName);
    }
}
