using Core.Container;
using Core.Tools.System;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Persistence;
using Mobile.Infrastructure.PostMessages;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;
using Mobile.ViewModels.Controls.ColorPicker;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models;
using Mobile.ViewModels.Dialogs.ColorPicker.Custom;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The chart colours sheet, made by the program's container as the navigation makes it for each opening: a palette
/// colour picked for the chart's background is the chart's colour, and the sheet opened again after the first one
/// was closed shows it.
/// </summary>
public class ChartColorsSheetTests
{
    [Fact]
    public void A_picked_background_colour_is_kept_when_the_sheet_is_opened_again()
    {
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        var container = new ExportContainer([typeof(IChartColorsBottomSheetViewModel).Assembly, typeof(Theme).Assembly]);
        container.RegisterInstance(Stub.Of<INavigationService>());
        container.RegisterInstance(Stub.Of<IPersistenceService>());
        container.RegisterInstance(Stub.Of<ICustomColorSelectionService>());
        container.RegisterInstance(Stub.Of<IThemeProvider>(("MainThreadTheme", Theme.Light)));
        container.RegisterInstance(Stub.Of<IChartRepository>(("LocalChartContext", Stub.Of<IChartJsonContext>())));

        var first = container.Resolve<IChartColorsBottomSheetViewModel>();
        var background = first.SelectedTab.SelectedParameter.ColorAndOpacityRowParameterViewModel.ColorRowParameterViewModel;
        var picked = background.SelectableColors.First(c => c.Argb != background.Argb);
        picked.SelectCommand.Execute();
        first.Dispose();

        var again = container.Resolve<IChartColorsBottomSheetViewModel>();

        Assert.NotSame(first, again);
        Assert.Equal("Background", again.SelectedTab.SelectedParameter.Title);
        Assert.Equal(picked.Argb, again.SelectedTab.SelectedParameter.ColorAndOpacityRowParameterViewModel.ColorRowParameterViewModel.Argb);
    }

    /// <summary>
    /// Chart settings that the web chart posts with its colours give the settings and the colours.
    /// </summary>
    [Fact]
    public void Chart_settings_posted_with_colours_give_the_colours()
    {
        var settings = new PostMessageParser().ParseChartSettings(
            """{"type":"MobileWeb/SetChartSettings","payload":{"ShowDealMap":true,"ChartColor":{"lightTheme":{"background":"#FF0000"}}}}""");

        Assert.Single(settings!.Settings);
        Assert.Equal(Argb.From(255, 255, 0, 0), settings.ChartColor?.LightTheme.Background);
    }

    /// <summary>
    /// The custom picker's colour area, given a colour, has its main colour and positions set when it tells its
    /// listeners of the new colour.
    /// </summary>
    [Fact]
    public void A_colour_set_on_the_colour_area_reaches_its_listeners_with_its_main_colour()
    {
        var area = new ExportContainer([typeof(IColorAreaFactory).Assembly]).Resolve<IColorAreaFactory>().Create();
        (Argb Main, double Scale) seen = default;
        area.CurrentColorChanged += () => seen = (area.MainArgb, area.ColorScalePosition);

        area.SetColor(Argb.From(255, 0, 128, 0));

        Assert.Equal((area.MainArgb, area.ColorScalePosition), seen);
    }
}
