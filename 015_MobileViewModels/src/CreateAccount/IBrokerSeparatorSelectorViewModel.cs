/*
 * Subtype of IBrokerSelectorViewModel that declares no members of its own.
 */
namespace Mobile.ViewModels.CreateAccount
{
    public interface IBrokerSeparatorSelectorViewModel : IBrokerSelectorViewModel
    {
    }
}
