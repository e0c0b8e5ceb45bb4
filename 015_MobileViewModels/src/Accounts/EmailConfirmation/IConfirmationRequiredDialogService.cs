using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.ViewModels.Accounts.EmailConfirmation
{
    public interface IConfirmationRequiredDialogService
    {
        Task ShowForInteractWithStrategies(IPublicCancellationToken publicCancellationToken);
    }
}
