/*
 * Resolves the Trading Central level factory from a container over the view-model and domain
 * assemblies and feeds it real TradingCentralTarget objects filled by Update. The factory turns a
 * target plus the display-all flag into level view models. The target's level carries a command
 * that writes to the panel's sheet context and to the container's selected-target service. Each
 * test builds its own container, so the selected target resolved afterwards is the one that
 * command set.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Trading.Signals;
using Mobile.Domain.Trading.Signals.Common;
using Mobile.Domain.Trading.Signals.TradingCentral;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Chart.Targets.Common.Context;
using Mobile.ViewModels.Chart.Targets.Common.Settings;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Settings;
using Mobile.ViewModels.Services.Application;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Levels.Factories;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// A chart's Trading Central levels, made by the program's container from a signal as the server sends it: a rising
/// signal (its pivot is the first support) targets the second resistance, and a tap on the target's level selects
/// the signal and opens its sheet on the chart.
/// </summary>
public class TradingCentralTargetLevelsTests
{
    [Fact]
    public void A_rising_signal_targets_its_second_resistance_whose_level_opens_the_signal_s_sheet()
    {
        // The command runs on the calling thread.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        var container = new ExportContainer([typeof(TradingCentralLevelViewModelCollectionMasterFactory).Assembly, typeof(TradingCentralTarget).Assembly]);
        // A real sheet context, so the test can read back which sheet the command selected.
        var sheet = new SheetContext();
        var panel = Stub.Of<IPanelContext>(("ChartContext", Stub.Of<IChartContext>(
            ("ThreadSafeChartContext", Stub.Of<IThreadSafeChartContext>(("SelectedSheetContext", sheet))),
            ("SymbolWrapper", Stub.Of<IChartSymbolWrapper>()))));
        var target = RisingSignal();

        // False leaves display-all off, so only the pivot and the level the signal targets are
        // produced.
        var levels = container.Resolve<ITradingCentralLevelViewModelCollectionMasterFactory>().Create(panel, target, false).ToList();

        // The pivot, 1.0950, equals the first support; a rising signal targets the second
        // resistance, 1.1050, listed after it. The prices are compared here as doubles.
        Assert.Equal([(1.0950, "Pivot"), (1.1050, "R2")], levels.Select(l => (l.TradingCentralLevelViewModel.Price, l.TradingCentralLevelViewModel.Title)));
        // Only the target level is this wrapper type, which carries the action-sheet command.
        var targetLevel = Assert.IsType<TradingCentralTargetLevelWrapperViewModel>(levels[1]);
        Assert.Equal(TradingCentralLevelColor.PositiveAccent, targetLevel.TradingCentralLevelViewModel.LevelColor);

        // The command runs on the calling thread; it should select this target and open its sheet.
        targetLevel.ShowActionSheetCommand.Execute();

        Assert.Equal(ChartSheetKind.TradingCentralTargetActionSheet, sheet.MainThreadValue);
        Assert.Same(target, container.Resolve<ISelectedTargetService<ITradingCentralTarget>>().Target);
    }

    [Fact]
    public void The_target_settings_switch_shows_every_support_and_resistance_of_the_signal()
    {
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        var container = new ExportContainer([typeof(TradingCentralLevelViewModelCollectionMasterFactory).Assembly, typeof(TradingCentralTarget).Assembly]);
        var panel = Stub.Of<IPanelContext>(("ChartContext", Stub.Of<IChartContext>(("SymbolWrapper", Stub.Of<IChartSymbolWrapper>()))));
        var service = new TargetSettingsService(new TargetSettingsMemento());
        var updates = 0;
        // Counts Updated events, so the test can check that one setting change fires exactly one
        // update.
        service.Updated += () => updates++;
        using var settings = new TargetSettingsViewModel(Stub.Of<ISymbol>(("Name", "EURUSD")), service, new DummyOpenedFromFullScreenChartScreensService());

        settings.DisplayAllSupportResistances = true;

        Assert.Equal(1, updates);
        // The flag is read back from the service, which checks that the view model wrote it
        // through.
        var levels = container.Resolve<ITradingCentralLevelViewModelCollectionMasterFactory>().Create(panel, RisingSignal(), service.DisplayAllSupportResistances);
        // Every level appears, resistances first and then supports; there is no S1 entry, since
        // its price of 1.0950 is the pivot's.
        Assert.Equal(["Pivot", "R1", "R2", "R3", "S2", "S3"], levels.Select(l => l.TradingCentralLevelViewModel.Title));
    }

    [Fact]
    public void A_rising_signal_with_a_single_resistance_shows_its_pivot_without_a_target()
    {
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        var container = new ExportContainer([typeof(TradingCentralLevelViewModelCollectionMasterFactory).Assembly, typeof(TradingCentralTarget).Assembly]);
        var panel = Stub.Of<IPanelContext>(("ChartContext", Stub.Of<IChartContext>(("SymbolWrapper", Stub.Of<IChartSymbolWrapper>()))));
        var target = new TradingCentralTarget("EURUSD", TargetTerm.ShortTerm);

        // There is one resistance, 1.1000, and no second one to target.
        target.Update(new TradingCentralTargetData { SymbolAlias = "EURUSD", Pivot = 1.0950m, SupportLevels = [1.0950m], ResistanceLevels = [1.1000m] });

        // The update alone makes the target ready; having no second resistance does not prevent
        // that.
        Assert.True(target.IsReady);
        var levels = container.Resolve<ITradingCentralLevelViewModelCollectionMasterFactory>().Create(panel, target, false);
        // Only the pivot is produced, with no target level.
        Assert.Equal(["Pivot"], levels.Select(l => l.TradingCentralLevelViewModel.Title));
    }

    private static TradingCentralTarget RisingSignal()
    {
        // A new target on each call, so tests never share its state.
        var target = new TradingCentralTarget("EURUSD", TargetTerm.ShortTerm);
        target.Update(new TradingCentralTargetData
        {
            SymbolAlias = "EURUSD", Pivot = 1.0950m,
            SupportLevels = [1.0950m, 1.0900m, 1.0850m], ResistanceLevels = [1.1000m, 1.1050m, 1.1100m],
        });
        return target;
    }
}
