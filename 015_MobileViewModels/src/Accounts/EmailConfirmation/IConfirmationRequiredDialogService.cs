/*
 * A contract with three dialog entry points, one for each situation that needs confirmation, each
 * awaitable and cancellable through a public cancellation token.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.ViewModels.Accounts.EmailConfirmation
{
    public interface IConfirmationRequiredDialogService
    {
        Task ShowForSelect(IPublicCancellationToken publicCancellationToken);
        Task ShowForSelectForApplicationBroker(IPublicCancellationToken publicCancellationToken);
        Task ShowForInteractWithStrategies(IPublicCancellationToken publicCancellationToken);
    }
}
