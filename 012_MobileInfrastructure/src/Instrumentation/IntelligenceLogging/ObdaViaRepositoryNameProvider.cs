using Mobile.Domain.Application.Configuration;

namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    /// <summary>
    /// Reports are filed per product ("cTrader Android"-like names without spaces) and per short
    /// version (major.minor).
    /// </summary>
    public class ObdaViaRepositoryNameProvider : IObdaViaRepositoryNameProvider
    {
        private readonly IBuildConfiguration _buildConfiguration;

        public ObdaViaRepositoryNameProvider(IBuildConfiguration buildConfiguration)
        {
            _buildConfiguration = buildConfiguration;
        }

        public string GetRepositoryName() => (_buildConfiguration.ProductName ?? string.Empty).Replace(" ", string.Empty);

        public string GetShortApplicationVersion() => _buildConfiguration.TwoComponentVersion;
    }
}
