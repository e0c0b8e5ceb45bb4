/*
 * Two tests check how the side menu collection fills. In the first, the container scans this test
 * assembly, where three nested items are each exported under their own interface. In the second, a
 * hand-built new-trading-account item's visibility depends on the broker set. Item gives every
 * exported item the same fixed member values, so only title and visibility differ between them.
 */
using System.ComponentModel;
using Core.Binding.Core;
using Core.BrokerConfiguration;
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Async;
using Mobile.Domain.Broker;
using Mobile.Domain.Localization;
using Mobile.Domain.Parameters;
using Mobile.ViewModels.Apps.Menu.Items;
using Mobile.ViewModels.Apps.Menu.Items.NewAccount;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.CreateAccount;
using Mobile.ViewModels.CreateAccount.Demo;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The side menu's items come from the container: each item is exported under its own interface only, and the menu
/// collection takes every export that is a menu item, in the order registered, and lists the visible ones.
/// </summary>
public class MenuItemsTests
{
    [Fact]
    public void The_menu_lists_the_visible_items_that_the_container_exports()
    {
        var container = new ExportContainer([typeof(MenuItemsTests).Assembly]);

        using var menu = container.Resolve<MenuItemsObservableCollection>();

        // HiddenItem ("Plugins") is left out because its IsVisible is false. Settings precedes
        // Follow us.
        Assert.Equal(["Settings", "Follow us"], menu.Select(item => item.Title));
    }

    [Fact]
    public void The_new_trading_account_item_joins_the_menu_when_a_broker_that_opens_accounts_arrives()
    {
        // The broker repository's Set is this dictionary, and the handler added to its SetChanged
        // is captured, so the test can add a broker and fire the change itself.
        var brokers = new Dictionary<string, IBrokerConfiguration>();
        Action setChanged = null;
        var item = new NewTradingAccountMenuItemViewModel(
            Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", new Event<ICurrentCultureChangedListener>())),
            Stub.Of<IMobileRelayCommandFactory>(("Create", Stub.Of<IMobileCommand>())),
            Stub.Of<IBuildConfiguration>(("IsPropTradingBroker", true)),
            Stub.Of<IOpenDemoAccountPageService>(),
            Stub.Of<ISingularAsyncOperationFactory>(("Create", Stub.Of<ISingularAsyncOperation>())),
            Stub.Of<INavigationService>(),
            Stub.Of<IBrokerConfigurationRepository>(("Set", brokers),
                ("add_SetChanged", (Func<object[], object>)(args => setChanged = (Action)args[0]))),
            Stub.Of<IBrokersWithAvailableAccountCreationDetectionService>(("CanCreateAccount", true)),
            Stub.Of<IBrokerIsSuspendedProvider>());
        using var menu = new MenuItemsObservableCollection([item]);
        // With no broker in the set, the item is not visible, so the menu starts empty.
        Assert.Empty(menu);

        brokers["broker"] = new BrokerConfiguration();
        // Once one broker arrives (the detection service says it can create accounts) and
        // SetChanged fires, the same item instance shows in the menu.
        setChanged();

        Assert.Equal([item], menu);
    }

    public interface ISettingsItem : IMenuItemViewModelBase;

    public interface IHiddenItem : IMenuItemViewModelBase;

    public interface IFollowUsItem : IMenuItemViewModelBase;

    [Export(typeof(ISettingsItem))]
    public sealed class SettingsItem() : Item("Settings", true), ISettingsItem;

    [Export(typeof(IHiddenItem))]
    public sealed class HiddenItem() : Item("Plugins", false), IHiddenItem;

    [Export(typeof(IFollowUsItem))]
    public sealed class FollowUsItem() : Item("Follow us", true), IFollowUsItem;

    /// <summary>
    /// IsVisible never changes, and the IsVisibleChanged and PropertyChanged accessors drop
    /// subscribers. The menu therefore sees each item's visibility only as constructed.
    /// </summary>
    public abstract class Item(string title, bool isVisible) : IMenuItemViewModelBase
    {
        public bool IsVisible => isVisible;
        public bool IsValidTopMostItem => true;
        public string Title => title;
        public MenuIconType? MenuIconType => null;
        public MenuAdditionalIconType? MenuAdditionalIconType => null;
        public IMobileCommand Command => null;
        public bool HasAccent => false;
        public bool IsDangerousAction => false;
        public event Action IsVisibleChanged { add { } remove { } }
        public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }
        public void Dispose() { }
    }
}
