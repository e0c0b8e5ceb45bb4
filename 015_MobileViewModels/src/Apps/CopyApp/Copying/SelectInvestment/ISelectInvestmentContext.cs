/*
 * Carries the selected strategy id and the completion source through which the chosen follower is
 * delivered.
 */
using Mobile.Domain.Copy.Followers;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SelectInvestment;

/// <summary>
/// Represents context of SelectInvestmentDialogFragmentViewModel
/// </summary>
public interface ISelectInvestmentContext
{
    long SelectedStrategyId { get; }

    TaskCompletionSource<IFollower> TaskCompletionSource { get; }
}
