/*
 * A navigatable store bottom sheet with a Url, a title, an analytic screen id and plugin error
 * analytics.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Plugins.Store;

public interface IStoreBottomSheetViewModel : IBottomSheetViewModel, INavigatableViewModel, ITitleProvider, IAnalyticIdProvider, IPluginErrorAnalyticSender
{
    string Url { get; }
}
