/*
 * Resolves the copy app from a container built over the view model and domain assemblies, with the
 * services those exports need registered as instances. The account provider answers with whatever
 * current holds at the moment it is asked, and it keeps the handler added to its change event in
 * accountChanged. The test replaces current and calls that handler to act out a switch of account.
 * It then reads the app's flag and the property names the app raised.
 */
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Account;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Connection;
using Mobile.Domain.Localization;
using Mobile.Domain.Parameters;
using Mobile.Domain.User;
using Mobile.ViewModels.Apps.CopyApp;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The copy app through the program's container: copying is not offered while the current account is one that another
/// user shares with the signed-in user, and the app follows a switch of the account.
/// </summary>
public class CopyAppSharedAccountTests
{
    [Fact]
    public void The_copy_app_shows_copying_is_not_available_while_the_account_is_shared_with_the_user()
    {
        // The dispatcher is a process-wide static, and ??= leaves one set by an earlier test in
        // place.
        Core.Tools.InfrastructureServices.MainThreadDispatcher ??= Stub.Of<IMainThreadDispatcher>();
        var current = Stub.Of<ICIdTraderAccount>(("SharedWith", ""));
        Action accountChanged = null;
        var container = new ExportContainer([typeof(CopyAppViewModel).Assembly, typeof(SharingStatusDetectionService).Assembly]);
        // This is a Func rather than a value, so the provider reads current on each call and sees
        // the account swapped in below.
        container.RegisterInstance(Stub.Of<ICurrentTraderAccountProvider>(("CurrentTraderAccount", (Func<object[], object>)(_ => current)),
            ("add_CurrentTraderAccountChanged", (Func<object[], object>)(a => accountChanged += (Action)a[0]))));
        container.RegisterInstance(Stub.Of<ICIdLoggedInUserService>(("LoggedInUser", Stub.Of<ICIdUserProfile>(("Nickname", "demo"), ("Email", "demo@example.com")))));
        container.RegisterInstance(Stub.Of<ILastLoggedInUserInformationService>());
        container.RegisterInstance(Stub.Of<IBrokerConfigurationRepository>());
        container.RegisterInstance<Func<IFluidOnBoardingRibbonViewModel>>(() => Stub.Of<IFluidOnBoardingRibbonViewModel>());
        container.RegisterInstance(Stub.Of<IScreenAnalyticService>());
        container.RegisterInstance(Stub.Of<INavigationService>());
        container.RegisterInstance(Core.Tools.InfrastructureServices.MainThreadDispatcher);
        container.RegisterInstance(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", new Event<ICurrentCultureChangedListener>())));
        container.RegisterInstance(Stub.Of<ICopyAppTabsProvider>(("Tabs", Array.Empty<ITabViewModel>())));
        using var copyApp = container.Resolve<ICopyAppViewModel>();
        var changed = new List<string>();
        copyApp.PropertyChanged += (_, e) => changed.Add(e.PropertyName);
        Assert.False(copyApp.ShowNotAvailableForSharedAccounts);

        // SharedWith equals the signed-in user's nickname "demo", so this is the case where
        // copying is withheld.
        current = Stub.Of<ICIdTraderAccount>(("SharedWith", "demo"));
        // The app has to raise PropertyChanged for the flag, not only change it, for a bound view
        // to follow the switch.
        accountChanged();
        Assert.Contains(nameof(ICopyAppViewModel.ShowNotAvailableForSharedAccounts), changed);
        Assert.True(copyApp.ShowNotAvailableForSharedAccounts);

        // An account the user shares with someone else: copying is offered.
        current = Stub.Of<ICIdTraderAccount>(("SharedWith", "alice"));
        accountChanged();
        Assert.False(copyApp.ShowNotAvailableForSharedAccounts);
    }
}
