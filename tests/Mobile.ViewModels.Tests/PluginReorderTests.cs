/*
 * Builds a real PluginsPersistenceService over a fresh memento, with a persistence stub that
 * counts saves, and three plugins whose mementos come from that same service. Buttons read each
 * plugin's sort order live through the factory stub. Open builds a new sheet on every call, so the
 * second sheet shows the order the memento now holds rather than the order left in the first
 * sheet's list.
 */
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Persistence;
using Mobile.Domain.Plugin;
using Mobile.Domain.Repositories.Collections;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Plugins.PluginSettings;
using Mobile.ViewModels.Plugins.PluginsPanel;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The Reorder sheet of the plugin settings: a plugin dropped on another row takes that place in the sheet's list, the
/// plugins' memento keeps the new order and is saved, and the sheet opened again lists that order.
/// </summary>
public class PluginReorderTests
{
    [Fact]
    public void A_dropped_plugin_takes_its_new_place_and_the_order_is_kept()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var saves = 0;
        var persistence = new PluginsPersistenceService(new PluginsMemento(),
            Stub.Of<IPersistenceService>(("SaveMementoAsync", (Func<object[], object>)(_ => { saves++; return Task.CompletedTask; }))));
        // The plugins get ids 502, 503 and 504, each linked to its own memento from the shared
        // service.
        var plugins = new RepositoryItemsCollection<IPluginInfo>(new[] { "Position Calculator", "Market Notes", "Chart Notes" }
            .Select((title, i) => new PluginInfo(502 + i, title, "", "", "", 0, "", persistence.GetMemento(502 + i))));
        // SortOrder is a Func, so a button reads its plugin's current order whenever it is asked,
        // not the order it had when built.
        var buttons = Stub.Of<IPluginButtonViewModelFactory>(("Create", (Func<object[], object>)(args => Stub.Of<IPluginButtonViewModel>(
            ("Title", ((IPluginInfo)args[0]).Title), ("SortOrder", (Func<object[], object>)(_ => ((IPluginInfo)args[0]).SortOrder))))));
        IPluginReorderBottomSheetViewModel Open() => new PluginReorderBottomSheetViewModel(Stub.Of<INavigationService>(), Stub.Of<INavigationCommandFactory>(),
            Stub.Of<IPluginRepository>(("EnabledPlugins", plugins)), buttons, new ViewModelCollectionFactory(Stub.Of<IMainThreadDispatcher>()), persistence);
        var sheet = Open();
        Assert.Equal(["Position Calculator", "Market Notes", "Chart Notes"], sheet.PluginButtons.Select(b => b.Title));

        // Moving index 0 to 2 puts Position Calculator last, and the other two shift up one place.
        sheet.MoveItem(0, 2);

        Assert.Equal(["Market Notes", "Chart Notes", "Position Calculator"], sheet.PluginButtons.Select(b => b.Title));
        // One move leads to exactly one save.
        Assert.Equal(1, saves);
        // A newly opened sheet lists the moved order, read back from the memento.
        Assert.Equal(["Market Notes", "Chart Notes", "Position Calculator"], Open().PluginButtons.Select(b => b.Title));
    }
}
