/*
 * A selector list item built from one broker configuration. The title, copy flag and featured flag
 * are read once in the constructor, and a logo view model is created from the configuration's
 * immutable simplified name and name. IsFirstInGroup is the only settable property and stays false
 * until the code that builds the list sets it.
 */
using Core.BrokerConfiguration;
using Mobile.ViewModels.Accounts.Selector;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.CreateAccount
{
    public sealed class BrokerSelectorItemViewModel : ViewModel, IBrokerItemSelectorViewModel
    {
        public BrokerSelectorItemViewModel(string shortBrokerTitle, bool isCopyEnabled,
            IBrokerConfiguration brokerConfiguration, IBrokerLogoViewModelFactory brokerLogoViewModelFactory)
        {
            Configuration = brokerConfiguration;
            BrokerTitle = shortBrokerTitle;
            IsCopyEnabled = isCopyEnabled;
            IsFeaturedBroker = brokerConfiguration.IsFeaturedBroker;
            BrokerLogoViewModel = brokerLogoViewModelFactory.Create(brokerConfiguration.ImmutableSimplifiedName,
                brokerConfiguration.Name);
        }

        public bool IsCopyEnabled { get; }

        public bool IsFeaturedBroker { get; }

        public string BrokerTitle { get; }

        public IBrokerLogoViewModel BrokerLogoViewModel { get; }
        
        public IBrokerConfiguration Configuration { get; }

        public bool IsFirstInGroup { get; set; }
    }
}
