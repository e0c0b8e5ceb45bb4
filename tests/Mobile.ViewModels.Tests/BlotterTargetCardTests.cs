/*
 * Checks the feed card for a trading signal, made by the program's row factory from its container.
 * The card shows the signal's symbol, term and story but carries no trade view model. The signal's
 * data is set on a real target before the card is made.
 */
using Core.Container;
using Mobile.Domain.Analytic;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trading.Signals;
using Mobile.Domain.Trading.Signals.TradingCentral;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.Blotter.Items;
using Mobile.ViewModels.Apps.Blotter.Items.Target;
using Mobile.ViewModels.Apps.Blotter.ValueSources;
using Mobile.ViewModels.Chart.Targets.Common.Trade;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The feed's trading signal cards: the program's container makes the card of a signal whose symbol the app does
/// not know, with its story and no trading.
/// </summary>
public class BlotterTargetCardTests
{
    [Fact]
    public void A_signal_of_an_unknown_symbol_shows_its_story_without_trading()
    {
        // No global dispatcher is set for this test.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        // The second assembly supplies the target types' exports alongside the view models.
        var container = new ExportContainer([typeof(BlotterItemViewModelFactory).Assembly, typeof(TradingCentralTarget).Assembly]);
        container.RegisterInstance(Stub.Of<INavigationService>());
        container.RegisterInstance(Stub.Of<IAnalyticService>());
        container.RegisterInstance(Stub.Of<IBlotterTimeValueSourceFactory>(("Create", Stub.Of<IValueSourcePerDependency<string>>())));
        // The symbol context, trade view model and quote services are bare stubs.
        container.RegisterInstance(Stub.Of<ISymbolContextFactoryWithoutLifetimeScope>());
        container.RegisterInstance(Stub.Of<ITargetTradeViewModelFactory>());
        container.RegisterInstance(Stub.Of<ISpotQuoteSubscriptionManager>());
        // The short term is expected on the card as "Short term".
        var target = new TradingCentralTarget("DE40", TargetTerm.ShortTerm);
        // Update fills in the pivot, the levels and the story; the story's third text is not
        // checked.
        target.Update(new TradingCentralTargetData
        {
            SymbolAlias = "DE40", Pivot = 18000m, SupportLevels = [18000m, 17900m, 17800m], ResistanceLevels = [18100m, 18200m, 18300m],
            Story = new TradingCentralTargetStory("DE40: rising towards 18200", "Long positions above 18000.", "The period's high 18150."),
        });

        // The item's last argument is null.
        var row = Assert.IsAssignableFrom<ITargetBlotterItemViewModel>(container.Resolve<IBlotterItemViewModelFactory>()
            .Create(new TargetBlotterItem(1, DateTime.UtcNow, "TargetItem", target, null)));

        Assert.Equal(("DE40", "Short term", "DE40: rising towards 18200", "Long positions above 18000."),
            (row.Title, row.ContentViewModel.Term, row.ContentViewModel.StoryTitle, row.ContentViewModel.StorySummary));
        // There is no trade view model, so the card offers no trading.
        Assert.Null(row.ContentViewModel.TradeViewModel);
    }
}
