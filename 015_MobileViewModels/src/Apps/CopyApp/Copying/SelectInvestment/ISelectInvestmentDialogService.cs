/*
 * Shows the investment choice for a strategy id and returns the chosen follower asynchronously.
 */
using Mobile.Domain.Copy.Followers;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SelectInvestment;

public interface ISelectInvestmentDialogService
{
    Task<IFollower> Show(long strategyId);
}
