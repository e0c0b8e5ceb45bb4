using Core.Container;
using Core.Tools.Application;
using Core.Tools.Extensions;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.Application.Startup;

/// <summary>
/// Ready once the first screen is on top of the back stack, so the services that start late do not slow the
/// way to it.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IDelayInitializationServiceProvider))]
public sealed class DelayInitializationServiceProvider : IDelayInitializationServiceProvider
{
    private readonly ITopViewModelService _topViewModelService;

    public DelayInitializationServiceProvider(ITopViewModelService topViewModelService)
    {
        _topViewModelService = topViewModelService;
        _topViewModelService.TypeOfNavigatableViewModelChanged += OnTopChanged;
        OnTopChanged();
    }

    public bool IsReady { get; private set; }

    public event Action Ready;

    private void OnTopChanged()
    {
        if (IsReady || _topViewModelService.NavigatableViewModel is null)
        {
            return;
        }

        IsReady = true;
        _topViewModelService.TypeOfNavigatableViewModelChanged -= OnTopChanged;
        Ready.Raise();
    }
}
