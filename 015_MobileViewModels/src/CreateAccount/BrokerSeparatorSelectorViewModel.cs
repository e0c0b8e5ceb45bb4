/*
 * Has no members; the container creates a new instance for every injection.
 */
using Core.Container;

namespace Mobile.ViewModels.CreateAccount
{    
    [Export(InstanceKind.PerInjection, typeof(IBrokerSeparatorSelectorViewModel))]
    public class BrokerSeparatorSelectorViewModel : IBrokerSeparatorSelectorViewModel
    {
    }
}
