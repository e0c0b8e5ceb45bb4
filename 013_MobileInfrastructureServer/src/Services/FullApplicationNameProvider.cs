/*
 * Builds the application's display name from two injected sources: the product name from the build
 * configuration and the platform's common name, joined by one space.
 */
using Core.BrokerConfiguration;
using Core.Container;
using Mobile.Domain.Application.Configuration;

namespace Mobile.Infrastructure.Server.Services
{
    [Export(typeof(IFullApplicationNameProvider))]
    public class FullApplicationNameProvider : IFullApplicationNameProvider
    {
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly IPlatformNameProvider _platformNameProvider;

        public FullApplicationNameProvider(IPlatformNameProvider platformNameProvider, IBuildConfiguration buildConfiguration)
        {
            _platformNameProvider = platformNameProvider;
            _buildConfiguration = buildConfiguration;
        }

        public string GetName()
        {
            var productName = _buildConfiguration.ProductName;
            var platformName = _platformNameProvider.CommonName;
            // No trimming or null check is done: a product name "A" and a platform name "B" give
            // "A B", and an empty platform name leaves a trailing space.
            return productName + " " + platformName;
        }
    }
}
