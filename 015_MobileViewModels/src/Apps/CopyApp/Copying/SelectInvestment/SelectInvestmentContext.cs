/*
 * Holds the state shared by the dialog, its broker groups and its account rows: the strategy being
 * copied, and the task that an account click completes and a cancel cancels.
 */
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Copy.Followers;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SelectInvestment;

[Export(InstanceKind.ViewModel, typeof(ISelectInvestmentContext))]
public class SelectInvestmentContext : ISelectInvestmentContext
{
    public SelectInvestmentContext(long selectedStrategyId)
    {
        SelectedStrategyId = selectedStrategyId;
        TaskCompletionSource = new TaskCompletionSource<IFollower>();
    }

    public long SelectedStrategyId { get; }

    public TaskCompletionSource<IFollower>? TaskCompletionSource { get; }
}
