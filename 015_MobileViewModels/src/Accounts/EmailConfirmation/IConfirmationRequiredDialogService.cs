using System.Threading.Tasks;

namespace Mobile.ViewModels.Accounts.EmailConfirmation
{
    public interface IConfirmationRequiredDialogService
    {
    }
}
