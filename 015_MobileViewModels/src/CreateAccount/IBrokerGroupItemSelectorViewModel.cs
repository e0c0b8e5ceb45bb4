/*
 * Broker selector entry for a group, carrying only a title.
 */
namespace Mobile.ViewModels.CreateAccount
{
    public interface IBrokerGroupItemSelectorViewModel : IBrokerSelectorViewModel
    {
        string Title { get; }
    }
}
