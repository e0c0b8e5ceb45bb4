using Core.Binding.Core;
using Core.Container;
using Core.Tools.Services;
using Mobile.Domain.Application;
using Mobile.ViewModels.Accounts;
using Mobile.ViewModels.Apps.Menu.Items.Commands;
using Mobile.ViewModels.Apps.Menu.Items.SignOut;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.ManageAccount;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Dialogs.CreateAccount;
using Mobile.ViewModels.Dialogs.CreateFirstAccountInBrowserDialog;
using Mobile.ViewModels.Instrumentation.ThreadZone;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Navigation.BackStack;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The account pages that the drawer header and the menu reach: the account selector's picker, the profile page and
/// the sign-out item; and the dialog that offers the first account in a browser.
/// </summary>
public class AccountPagesTests
{
    public AccountPagesTests()
    {
        // Other tests leave a stand-in main-thread dispatcher that runs nothing; the commands here run on the calling thread.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
    }

    [Fact]
    public async Task The_account_picked_on_the_selectors_picker_reaches_the_selector_and_the_picker_closes()
    {
        var navigation = new Navigation();
        var pickerCommands = new PickerNavigationCommandFactory(new NavigationCommandFactory(new Lazy<INavigationService>(navigation)),
            new Lazy<IPickerNavigationService>(new PickerNavigationService(new PickerViewModelFactory(navigation), navigation)));
        var picked = new TaskCompletionSource<string>();
        var command = pickerCommands.Create<string>(picked.SetResult, () => "Account Number", () => ["3001004", "3001039"], () => "3001039");

        command.Execute();
        var picker = Assert.IsAssignableFrom<IPickerViewModel>(Assert.Single(navigation.Pushed));
        Assert.Equal(["3001004", "3001039"], picker.ItemsSource.Cast<string>());
        Assert.Equal("3001039", picker.SelectedItem);
        picker.SelectedItem = "3001004";

        Assert.Equal("3001004", await picked.Task.WaitAsync(TimeSpan.FromSeconds(5)));
        Assert.Same(picker, Assert.Single(navigation.Closed));
    }

    [Fact]
    public void The_profile_page_is_pushed_by_its_type_with_the_account_servers_commands()
    {
        var sessions = Stub.Of<IManageAccountCommand>();
        var container = new ExportContainer([typeof(ManageProfileViewModel).Assembly]);
        container.RegisterInstance(Stub.Of<IManageAccountCommandFactory>(("CreateManageSessionsCommand", sessions)));
        container.RegisterInstance(Stub.Of<IDeleteAccountCommand>());
        var backStack = new NavigationBackStackProvider();
        var navigationState = new NavigationState();
        var initialization = new ThreadZoneAwareInitializationService(new UIThreadZoneDetector(), new BlockingUIThreadMarshaller(null), new ViewModelInitializationService());
        var navigationService = new NavigationService(backStack, new BackStackItemFactory(container, initialization), initialization, navigationState,
            new CurrentAppService(new LastShownAppPersistenceService(new Lazy<LastShownAppMemento>(() => new LastShownAppMemento()))),
            Stub.Of<IBackStackStateValidationService>(), new DeleteItemFromBackStackService(backStack, Stub.Of<IKillApplicationService>(), navigationState));

        navigationService.Push(typeof(ManageProfileViewModel));

        var profile = Assert.IsType<ManageProfileViewModel>(Assert.Single(backStack.MainThreadBackStack).ViewModel);
        Assert.Equal(LocalizedStrings.MobileStrings.ManageProfile, ((ITitleProvider)profile).Title);
        Assert.Same(sessions, profile.ManageSessionsCommand);
    }

    [Fact]
    public void The_sign_out_item_logs_out_and_is_hidden_where_the_build_disables_sign_out()
    {
        var logout = new Logout { IsAllowed = true };
        using var item = new SignOutMenuItemViewModel(new LogoutCommand(logout), logout, Stub.Of<Domain.Localization.ICurrentCultureService>(("CurrentCultureChangedEvent", new Domain.Application.Events.VoidEvent<Domain.Localization.ICurrentCultureChangedListener>())));

        Assert.True(item.IsVisible);
        item.Command.Execute();
        Assert.Equal(1, logout.Calls);

        logout.IsAllowed = false;
        Assert.False(item.IsVisible);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task The_first_account_dialog_reports_the_in_app_browser_page_it_opened_on_closing(bool live)
    {
        var dialog = new CreateFirstAccountInBrowserDialogViewModel(Stub.Of<Services.Browser.IBrowserService>(), new MobileRelayCommandFactory(null), new Logout(),
            Stub.Of<IUrlForFirstAccountProvider>(("CreateFirstLiveAccountUrl", "https://example.com/live"), ("CreateFirstDemoAccountUrl", "https://example.com/demo")),
            Stub.Of<Domain.Application.Configuration.IBuildConfiguration>(("LiveAccountCreationBrowserBehavior", Domain.Application.Configuration.AccountCreationBrowserBehavior.InnerPage)),
            Stub.Of<INavigationService>(("TryDisposeAndClose", (Func<object[], object>)(a => { ((IDisposable)a[0]).Dispose(); return null; }))),
            Stub.Of<Domain.Connection.Managers.IShowCreateAccountPageIfNoTradingAccountsService>());

        (live ? dialog.OpenLiveAccountCommand : dialog.OpenDemoAccountCommand).Execute();

        Assert.Equal(CreateFirstAccountInBrowserDialogResult.InternalBrowserOpened, await dialog.ResultTask.WaitAsync(TimeSpan.FromSeconds(5)));
    }

    private sealed class Logout : ILogoutService
    {
        public int Calls { get; private set; }

        public bool IsAllowed { get; set; }

        public Task<bool> LogoutWithDialogOnFailureAsync()
        {
            Calls++;
            return Task.FromResult(true);
        }

        public Task LogoutAsync() => LogoutWithDialogOnFailureAsync();
    }

    private sealed class Navigation : INavigationService
    {
        public List<INavigatableViewModel> Pushed { get; } = [];

        public List<INavigatableViewModel> Closed { get; } = [];

        public void Push(INavigatableViewModel viewModel) => Pushed.Add(viewModel);

        public void Push(Type viewModelType, object parameter = null) => throw new InvalidOperationException();

        public void SetBackStack(IBackStackConfiguration backStackConfiguration) => throw new InvalidOperationException();

        public void SetBackStack(Type viewModelType, object parameter = null) => throw new InvalidOperationException();

        public void TryDisposeAndClose(INavigatableViewModel viewModel) => Closed.Add(viewModel);

        public bool CanCloseWithoutKillApp() => true;

        public event Action BeforeNavigate { add { } remove { } }

        public event Action NavigationEnded { add { } remove { } }
    }
}
