using System.Linq;
using Core.Container;
using Mobile.Domain.Broker;

namespace Mobile.Infrastructure.Broker;

/// <summary>
/// Small broker logos are app resources named "broker_logo_small_" plus the broker name in resource form
/// (lower case; anything but letters and digits becomes "_").
/// </summary>
[Export(InstanceKind.Singleton, typeof(IBrokerLogoRepository))]
public sealed class BrokerLogoRepository : BrokerLogoRepositoryBase
{
    public BrokerLogoRepository(IImageFromCommonResourcesProvider imageFromCommonResourcesProvider, IBrokerColorCalculator brokerColorCalculator)
        : base(imageFromCommonResourcesProvider, brokerColorCalculator)
    {
    }

    protected override string GetResourceNameForSmallLogo(string brokerName)
    {
        var resourceName = new string((brokerName ?? string.Empty).ToLowerInvariant()
            .Select(c => c is >= 'a' and <= 'z' or >= '0' and <= '9' ? c : '_').ToArray());
        return "broker_logo_small_" + resourceName;
    }
}
