/*
 * Exported troubleshooting provider that returns a new TradeAppViewModelTroubleshootingState on
 * each GetState call.
 */
using Core.Container;
using Mobile.Domain.Application;

namespace Mobile.Infrastructure.Container.Troubleshooting {
    [Export(typeof(ITroubleshootingServiceStateProvider))]
    public class TradeAppViewModelTroubleshootingStateProvider : ITroubleshootingServiceStateProvider {

        public IServiceState GetState() => new TradeAppViewModelTroubleshootingState();
    }
}
