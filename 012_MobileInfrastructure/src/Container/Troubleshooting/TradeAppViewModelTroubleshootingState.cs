/*
 * Names the troubleshooting state for resolving the TradeAppViewModel.
 */
using Core.Container;
using Mobile.Domain.Application;

namespace Mobile.Infrastructure.Container.Troubleshooting {
    public class TradeAppViewModelTroubleshootingState : IServiceState {

        public string Name => "TradeAppViewModel Resolve";
    }
}
