using Core.Container;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Chart.FullScreenChart;

/// <summary>
/// One slide of the chart tutorial: its title and text, and the Lottie file of its animation.
/// </summary>
public sealed class ChartTutorialSlideViewModel : TabViewModel, IChartTutorialSlideViewModel
{
    public ChartTutorialSlideViewModel(string title, string subtitle, string lottieFileName)
    {
        Title = title;
        Subtitle = subtitle;
        LottieFileName = lottieFileName;
    }

    public override string Title { get; }
    public string Subtitle { get; }
    public string LottieFileName { get; }
    public override string AnalyticScreenId => AnalyticScreen.ChartTutorialSlide;
}

/// <summary>
/// The tutorial's slides in order: scrolling the chart, then resizing its panels.
/// </summary>
[Export(typeof(IChartTutorialSlideViewModelListFactory))]
public sealed class ChartTutorialSlideViewModelListFactory : IChartTutorialSlideViewModelListFactory
{
    public List<ITabViewModel> Create() =>
    [
        new ChartTutorialSlideViewModel(MobileStrings.ChartScrollTutorialTitle, MobileStrings.ChartScrollTutorialText, "chart_scroll_tutorial.json"),
        new ChartTutorialSlideViewModel(MobileStrings.ChartPanelResizingTutorialTitle, MobileStrings.ChartPanelResizingTutorialText, "chart_panel_resizing_tutorial.json"),
    ];
}
