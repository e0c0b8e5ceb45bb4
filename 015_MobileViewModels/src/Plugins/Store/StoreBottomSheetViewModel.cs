/*
 * Bottom sheet hosting the plugin store web view. Url is a calculated field that reads the store
 * URL value source. It is refreshed each time that source raises Invalidated, for example after
 * login. The subscription is added to CompositeDisposable so it ends with the sheet.
 * SendPluginErrorAnalytic lets the view report web view errors under this sheet's screen id.
 */
using Core.Container;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Plugins;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using System;

namespace Mobile.ViewModels.Plugins.Store;

[Export(typeof(IStoreBottomSheetViewModel))]
public sealed class StoreBottomSheetViewModel : BottomSheetViewModelBase, IStoreBottomSheetViewModel
{
    private readonly IAnalyticService _analyticService;
    private readonly Core.Tools.Threading.SafeFields.ICalculatedField<string> _urlField;

    public StoreBottomSheetViewModel(
        INavigationService navigationService,
        INavigationCommandFactory navigationCommandFactory,
        IPluginStoreUrlValueSource pluginStoreUrlValueSource,
        IAnalyticService analyticService) : base(navigationService, navigationCommandFactory)
    {
        _analyticService = analyticService;
        _urlField = Core.Tools.Threading.SafeFields.CalculatedFields.CreateCalculatedField(this, nameof(Url), () => pluginStoreUrlValueSource.Value);
        
        // Refresh recalculates the field from the value source, so the displayed Url follows every
        // invalidation of the source.
        System.ObservableExtensions.Subscribe(
            System.Reactive.Linq.Observable.FromEvent(h => pluginStoreUrlValueSource.Invalidated += h, h => pluginStoreUrlValueSource.Invalidated -= h),
            _ => _urlField.Refresh())
			.AddTo(CompositeDisposable);
    }

    public string Url => _urlField.Value;

    public override string Title => "cTrader Store";
    public override string AnalyticScreenId => "StoreBottomSheet";

    public void SendPluginErrorAnalytic(string reason)
    {
        // The reason text is passed to the event unchanged, together with this sheet's own screen
        // id.
        _analyticService.Track(new WebviewPluginsErrorEvent(AnalyticScreenId, reason));
    }
}
