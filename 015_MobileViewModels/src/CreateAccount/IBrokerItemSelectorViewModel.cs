/*
 * Broker selector entry for one broker, with its title, logo, configuration, copy and featured
 * flags. IsFirstInGroup is settable by the list's owner.
 */
using Core.BrokerConfiguration;
using Mobile.ViewModels.Accounts.Selector;

namespace Mobile.ViewModels.CreateAccount;

public interface IBrokerItemSelectorViewModel : IBrokerSelectorViewModel
{
    string BrokerTitle { get; }
    bool IsCopyEnabled { get; }
    bool IsFeaturedBroker { get; }
    IBrokerLogoViewModel BrokerLogoViewModel { get; }
    IBrokerConfiguration Configuration { get; }
    bool IsFirstInGroup { get; set; }
}
