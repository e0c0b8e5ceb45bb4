using Core.Binding.Interaction;
using Core.Tools.Cancellation;
using Core.Tools.Services;
using Mobile.Domain.Application.Events;
using Mobile.Domain.CId.Configurations;
using Mobile.Domain.Localization;
using Mobile.Domain.Plugin;
using Mobile.Domain.Services.App;
using Mobile.Droid.Infrastructure.Navigation;
using Mobile.ViewModels.Apps.Algo;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.BackStack;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// Back on the algo app (the activity's back handler with the app on top): the web view's history first, then from an
/// algorithm's page that hides the menus the app's base address, and only then the app it came from.
/// </summary>
public class AlgoAppBackTests
{
    [Fact]
    public async Task Back_goes_through_the_web_history_then_the_base_address_then_the_app_it_came_from()
    {
        // The commands run on the calling thread; posted work never runs here.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = Stub.Of<Core.Tools.Threading.Dispatcher.IMainThreadDispatcher>(("IsMainThread", true));
        var urls = new AlgoAppUrlViewModel(Stub.Of<ICIdAlgoUrlService>(("IsReady", true),
            ("GetAlgoBaseUrl", new GetUrlActionResult("https://algo.example/control-panel")),
            ("GetAlgoBaseUrlWithAlgoId", new GetUrlActionResult("https://algo.example/algo/501?title=Trend%20Bot"))));
        var apps = new List<AppKind>();
        var killed = 0;
        var algo = new AlgoAppViewModel(Core.Tools.InfrastructureServices.MainThreadDispatcher, new PrivateCancellationTokenFactory(), null,
            Stub.Of<IMultiAppNavigationService>(("NavigateTo", (Func<object[], object>)(args => { apps.Add((AppKind)args[0]); return Task.CompletedTask; }))),
            _ => null, () => urls,
            new ValidationAdapterFactory(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", new Event<ICurrentCultureChangedListener>()))),
            new MobileRelayCommandFactory(null), null, () => new ViewInteraction(), Stub.Of<IPluginRepository>(), null);
        var webViewBacks = 0;
        algo.GoBackViewInteraction.Requested += (_, _) => webViewBacks++;
        var backStack = new NavigationBackStackProvider();
        var item = new BackStackItem(typeof(AlgoAppViewModel), null);
        item.SetViewModel(algo);
        backStack.Push(item);
        var back = new BackPressedUIThreadHandler(backStack, null, new Lazy<IConfirmApplicationExitService>(() => Stub.Of<IConfirmApplicationExitService>(("Start", (Func<object[], object>)(_ => killed++)))),
            Stub.Of<Core.Tools.Threading.Dispatcher.IMainThreadDispatcher>(("ExecuteAsync", (Func<object[], object>)(args => { ((Action)args[0])(); return Task.CompletedTask; }))));

        // A link opened an algorithm's page (its title hides the menus); the web view has gone on from it.
        await urls.InitializeAsync(501, PublicCancellationToken.None);
        algo.CanGoBack = true;
        back.OnBackPressed(true);
        Assert.Equal((1, "https://algo.example/algo/501?title=Trend%20Bot"), (webViewBacks, urls.CurrentUrl));

        algo.CanGoBack = false;
        back.OnBackPressed(true);
        Assert.Equal((1, "https://algo.example/control-panel"), (webViewBacks, urls.CurrentUrl));
        Assert.Empty(apps);

        back.OnBackPressed(true);
        Assert.Equal([AppKind.Trade], apps);
        Assert.Equal(0, killed);
    }
}
