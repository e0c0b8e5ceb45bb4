/*
 * Shows a select-investment dialog for a strategy and returns the follower obtained through it. A
 * context is created from the strategy id, and the view model is built from that context and
 * pushed. The method then waits on the context's TaskCompletionSource and closes the dialog once
 * that task completes.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Copy.Followers;
using Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SelectInvestment
{
    [Export(InstanceKind.Singleton, typeof(ISelectInvestmentDialogService))]
    public class SelectInvestmentDialogService : ISelectInvestmentDialogService
    {
        private readonly INavigationService _navigationService;
        private readonly Func<long, ISelectInvestmentContext> _selectInvestmentContextFactory;
        private readonly Func<ISelectInvestmentContext, ISelectInvestmentDialogFragmentViewModel> _selectInvestmentDialogFragmentViewModelFactory;

        public SelectInvestmentDialogService(
            INavigationService navigationService,
            Func<ISelectInvestmentContext, ISelectInvestmentDialogFragmentViewModel> selectInvestmentDialogFragmentViewModelFactory,
            Func<long, ISelectInvestmentContext> selectInvestmentContextFactory)
        {
            _navigationService = navigationService;
            _selectInvestmentDialogFragmentViewModelFactory = selectInvestmentDialogFragmentViewModelFactory;
            _selectInvestmentContextFactory = selectInvestmentContextFactory;
        }

        public async Task<IFollower> Show(long strategyId)
        {
            // The context is shared: the view model receives it, and the method later awaits its
            // task.
            var context = _selectInvestmentContextFactory(strategyId);
            var viewModel = _selectInvestmentDialogFragmentViewModelFactory(context);
            _navigationService.Push(viewModel);
            // Navigation is not touched again until this task completes, so the dialog stays
            // pushed while waiting.
            var follower = await context.TaskCompletionSource.Task;
            // The follower is returned only after the dispose-and-close has been requested.
            _navigationService.TryDisposeAndClose(viewModel);
            return follower;
        }
    }
}
