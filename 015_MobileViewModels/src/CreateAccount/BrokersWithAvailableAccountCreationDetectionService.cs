/*
 * Decides whether an account may be created with a given broker by checking its configuration
 * against the build configuration. It logs the deciding inputs at Info level on every call, before
 * any rule is applied.
 */
using Core.BrokerConfiguration;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application.Configuration;

namespace Mobile.ViewModels.CreateAccount
{
    [Export(InstanceKind.SingleForProcess, typeof(IBrokersWithAvailableAccountCreationDetectionService))]
    public sealed class BrokersWithAvailableAccountCreationDetectionService :
        IBrokersWithAvailableAccountCreationDetectionService
    {
        private static readonly ILogger _logger =
            LoggerFactory.GetClassLogger(nameof(BrokersWithAvailableAccountCreationDetectionService));

        private readonly IBuildConfiguration _buildConfiguration;

        public BrokersWithAvailableAccountCreationDetectionService(IBuildConfiguration buildConfiguration)
        {
            _buildConfiguration = buildConfiguration;
        }

        public bool CanCreateAccount(IBrokerConfiguration brokerConfiguration)
        {
            var isSuspended = brokerConfiguration.IsSuspended;

            _logger.Info(
                $"Name = {brokerConfiguration.Name}, IsSuspended={isSuspended}, " +
                $"IsExcludedFromBigCrossBroker = {brokerConfiguration.IsExcludedFromBigCrossBroker}, " +
                $"IsAccountCreationEnabled = {brokerConfiguration.IsAccountCreationEnabled}");

            // Rules are checked in order and the first match wins, so suspension blocks creation
            // even for the build's own broker.
            if (isSuspended)
                return false;

            // In a one-trading-account cross-broker build, brokers excluded from that cross-broker
            // setup are blocked.
            if (_buildConfiguration.CrossBrokerType == CrossBrokerType.OneTradingAccount &&
                brokerConfiguration.IsExcludedFromBigCrossBroker)
                return false;

            // The broker the build was made for is allowed whatever its IsAccountCreationEnabled
            // flag says; for example, not suspended, not excluded and creation disabled still
            // returns true.
            if (_buildConfiguration.OriginalImmutableSimplifiedName == brokerConfiguration.ImmutableSimplifiedName)
                return true;

            return brokerConfiguration.IsAccountCreationEnabled;
        }
    }
}
