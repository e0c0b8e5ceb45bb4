using System.Threading.Tasks;
using Core.Binding.Core;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.ErrorScreens;

/// <summary>
/// Base of the full-screen errors of a web page that could not load. Result completes with true
/// when the user taps "Try again" (the screen then closes), and with false when the screen is
/// closed or disposed any other way.
/// </summary>
public abstract class WebViewErrorScreenViewModelBase : ViewModel, INavigatableViewModel
{
    private readonly INavigationService _navigationService;
    private readonly TaskCompletionSource<bool> _result = new(TaskCreationOptions.RunContinuationsAsynchronously);

    protected WebViewErrorScreenViewModelBase(string title, INavigationService navigationService)
    {
        _navigationService = navigationService;
        Header = title;
        TryAgainCommand = new MobileRelayCommand(TryAgain);
    }

    public string Header { get; }

    public abstract string AnalyticScreenId { get; }

    public string TryAgainButtonText => MobileStrings.TryAgain;

    public IMobileCommand TryAgainCommand { get; }

    public Task<bool> Result => _result.Task;

    private void TryAgain()
    {
        _result.TrySetResult(true);
        _navigationService.TryDisposeAndClose(this);
    }

    public override void Dispose()
    {
        _result.TrySetResult(false);
        TryAgainCommand.Dispose();
        base.Dispose();
    }
}
