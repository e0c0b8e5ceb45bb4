/*
 * Builds a BrokerSelectorItemViewModel on each call from a display name, a copy-enabled flag and a
 * broker configuration, passing along the one logo view model factory it holds.
 */
using Core.BrokerConfiguration;
using Core.Container;
using Mobile.ViewModels.Accounts.Selector;

namespace Mobile.ViewModels.CreateAccount
{
    [Export(InstanceKind.SingleForProcess, typeof(IBrokerItemSelectorViewModelFactory))]
    public class BrokerItemSelectorViewModelFactory : IBrokerItemSelectorViewModelFactory
    {
        private readonly IBrokerLogoViewModelFactory _brokerLogoViewModelFactory;

        public BrokerItemSelectorViewModelFactory(IBrokerLogoViewModelFactory brokerLogoViewModelFactory)
        {
            _brokerLogoViewModelFactory = brokerLogoViewModelFactory;
        }

        public IBrokerItemSelectorViewModel Create(string name, bool isCopyEnabled,
            IBrokerConfiguration brokerConfiguration)
        {
            return new BrokerSelectorItemViewModel(name, isCopyEnabled, brokerConfiguration, _brokerLogoViewModelFactory);
        }
    }
}
