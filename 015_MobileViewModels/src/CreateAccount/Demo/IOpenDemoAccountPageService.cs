/*
 * Reports whether demo creation is allowed and whether the tab opens a web page, and shows the
 * demo page asynchronously.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.ViewModels.CreateAccount.Demo
{    
    public interface IOpenDemoAccountPageService : IReadyStatusProviderExtended
    {
        bool IsDemoAccountCreationAllowed { get; }
        bool CreateAccountTabOpensWebPage { get; }

        Task ShowOpenDemoAccountPage();
    }
}
