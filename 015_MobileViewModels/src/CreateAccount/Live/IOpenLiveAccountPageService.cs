/*
 * Live counterpart of the demo page service. ShowOpenLiveAccountPage is synchronous, while the
 * demo version returns a Task.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.ViewModels.CreateAccount.Live
{    
    public interface IOpenLiveAccountPageService : IReadyStatusProviderExtended
    {
        bool IsLiveAccountCreationAllowed { get; }
        bool CreateAccountTabOpensWebPage { get; }

        void ShowOpenLiveAccountPage();
    }
}
