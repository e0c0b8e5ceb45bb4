/*
 * Drives the favourites tab through a real favourite-strategies repository whose other
 * collaborators are empty stubs. The test raises the marked and unmarked events by hand and then
 * reads the tab's list.
 */
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Infrastructure.Repositories.Copy.StrategyProviders;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// The copy app's favourites tab lists what the favourite strategies' repository holds: a strategy that the server says was
/// marked a favourite (here or elsewhere) joins it, one unmarked leaves it.
/// </summary>
public class FavoriteStrategyProvidersTests
{
    [Fact]
    public void A_marked_strategy_joins_the_favourites_tab_and_an_unmarked_one_leaves_it()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        // These are filled when the repository subscribes: the stub's add_ entries keep the
        // handler it passes, so the test can raise the events itself.
        Action<IStrategyProvider> marked = null, unmarked = null;
        var observer = Stub.Of<IStrategyProviderMarkedFavoriteEventsObserver>(
            ("add_Marked", (Func<object[], object>)(a => marked = (Action<IStrategyProvider>)a[0])),
            ("add_Unmarked", (Func<object[], object>)(a => unmarked = (Action<IStrategyProvider>)a[0])));
        var repository = new FavoriteStrategyProviderRepository(Stub.Of<IFavoriteStrategyProviderLoader>(), Stub.Of<IStrategyProvidersCache>(),
            Stub.Of<IStrategyProviderStateEventsObserver>(), observer);
        // The item factory builds stub items that echo the provider's Id and the on-favourites
        // flag the tab passes, so the assertion can check both.
        using var tab = new FavoriteStrategyProvidersTabViewModel(repository, new ViewModelCollectionFactory(Stub.Of<IMainThreadDispatcher>()),
            (provider, onFavorites) => Stub.Of<IStrategyProviderListItemViewModel>(("Id", provider.Id), ("IsOnFavoritesList", onFavorites)));
        Assert.True(tab.IsListEmpty);

        marked(Stub.Of<IStrategyProvider>(("Id", 7L)));
        marked(Stub.Of<IStrategyProvider>(("Id", 9L)));
        // Marking 7 and 9 and then unmarking 7 leaves one item, 9. The unmark passes a different
        // stub object that has the same Id 7, so the removal goes by Id.
        unmarked(Stub.Of<IStrategyProvider>(("Id", 7L)));

        var item = Assert.Single(tab.StrategyProviders);
        Assert.Equal((9L, true), (item.Id, item.IsOnFavoritesList));
        Assert.False(tab.IsListEmpty);
    }
}
