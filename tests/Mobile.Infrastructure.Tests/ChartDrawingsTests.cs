using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.Infrastructure.Chart.Drawings;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// Drawings on a chart, made by the program's container: the drawings sheet's horizontal line is a prototype on the
/// chart's drawings (the sheet closes for it to be placed); once placed it is saved in the chart, and removing it takes
/// it out of the chart again.
/// </summary>
public class ChartDrawingsTests
{
    [Fact]
    public async Task A_horizontal_line_from_the_drawings_sheet_is_saved_in_the_chart_once_placed_and_removed_from_it()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        var container = new ExportContainer([typeof(MainThreadDrawingRepository).Assembly, typeof(IChartDrawingsSheetViewModel).Assembly, typeof(IMainThreadDrawingRepository).Assembly, typeof(Core.Tools.Guid.IGuidService).Assembly]);
        container.RegisterInstance(Stub.Of<IDialogService>());
        container.RegisterInstance(Stub.Of<Mobile.Domain.Connection.ICIdMainConnectionStatusProvider>());
        container.RegisterInstance(Stub.Of<Mobile.Domain.Persistence.IPersistenceService>());
        container.RegisterInstance(Stub.Of<Mobile.Domain.Symbols.ISymbolRepository>());
        var chart = new ChartJson();
        var repository = container.Resolve<Func<IChartJsonContext, IMainThreadDrawingRepository>>()(Stub.Of<IChartJsonContext>(("CurrentChart", chart)));
        var sheets = new SheetContext();
        sheets.SetValue(ChartSheetKind.Drawings);
        using var sheet = container.Resolve<IChartDrawingsSheetViewModelFactory>().Create(
            Stub.Of<IThreadSafeChartContext>(("SelectedSheetContext", sheets)), repository, Stub.Of<IChartFramePeriodContext>(),
            new SymbolContext(TestSymbols.Create(bid: 1.1m, ask: 1.1002m)));

        await sheet.AddHorizontalLineCommand.ExecuteAsync();

        var prototype = Assert.IsAssignableFrom<IMainThreadDrawingPrototype>(Assert.Single(repository.Items));
        Assert.Equal(DrawingType.HorizontalLine, prototype.DrawingType);
        Assert.Null(sheets.MainThreadValue);
        Assert.Empty(chart.Drawings);

        repository.CreateDrawingFromPrototype(prototype.InstanceId);
        var drawing = Assert.Single(repository.Items);
        Assert.Equal(drawing.InstanceId, Assert.Single(chart.Drawings).Data.DrawingId);

        repository.Remove(drawing);
        Assert.Empty(repository.Items);
        Assert.Empty(chart.Drawings);
    }
}
