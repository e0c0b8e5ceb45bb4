/*
 * Holds a title string set once at construction; the container creates a new instance for each
 * injection.
 */
using Core.Container;

namespace Mobile.ViewModels.CreateAccount
{
    [Export(InstanceKind.PerInjection, typeof(IBrokerGroupItemSelectorViewModel))]
    public class BrokerGroupItemSelectorViewModel : IBrokerGroupItemSelectorViewModel
    {
        public BrokerGroupItemSelectorViewModel(string title)
        {
            Title = title;
        }

        public string Title { get; }
    }
}
