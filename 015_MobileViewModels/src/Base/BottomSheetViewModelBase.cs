using Core.Binding.Core;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Base;

/// <summary>
/// Base of the bottom sheets. CloseCommand disposes the sheet and takes it off the back stack;
/// subclasses give the title and the analytic screen id.
/// </summary>
public abstract class BottomSheetViewModelBase : ViewModel, IBottomSheetViewModel, ITitleProvider, IAnalyticIdProvider
{
    protected BottomSheetViewModelBase(INavigationService navigationService, INavigationCommandFactory navigationCommandFactory)
    {
        NavigationService = navigationService;
        CloseCommand = navigationCommandFactory.Create(Close);
    }

    protected INavigationService NavigationService { get; }

    public IMobileCommand CloseCommand { get; }

    public abstract string Title { get; }

    public abstract string AnalyticScreenId { get; }

    private void Close()
    {
        NavigationService.TryDisposeAndClose(this);
    }

    public override void Dispose()
    {
        CloseCommand.Dispose();
        base.Dispose();
    }
}
