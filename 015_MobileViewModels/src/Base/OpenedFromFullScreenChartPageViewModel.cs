using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Services.Application;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Base;

/// <summary>
/// A page opened from the full-screen chart: it registers as opened on creation and as closed on
/// disposal, so the chart knows a screen of its own is on top.
/// </summary>
public abstract class OpenedFromFullScreenChartPageViewModel<TParameter> : PageViewModel<TParameter>
{
    private readonly IOpenedFromFullScreenChartScreensService _openedFromFullScreenChartScreensService;

    protected OpenedFromFullScreenChartPageViewModel(IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IOpenedFromFullScreenChartScreensService openedFromFullScreenChartScreensService,
        IValidationAdapterFactory validationAdapterFactory)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
    {
        _openedFromFullScreenChartScreensService = openedFromFullScreenChartScreensService;
        _openedFromFullScreenChartScreensService.NotifyScreenOpened(this);
    }

    public override void Dispose()
    {
        _openedFromFullScreenChartScreensService.NotifyScreenClosed(this);
        base.Dispose();
    }
}
