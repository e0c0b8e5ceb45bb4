using Core.Container;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Analytic.Events.Chart.Tutorial;
using Mobile.Domain.Application.Themes;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The chart tutorial, made by the program's container as the navigation makes it for the pushed interface: Next and
/// Previous page through its two slides (Previous only after the first, Skip only before the last, whose Next reads
/// Done); Done closes it as finished, Skip on the first slide as skipped.
/// </summary>
public class ChartTutorialTests
{
    [Fact]
    public void The_tutorial_pages_through_its_slides_and_done_or_skip_closes_it()
    {
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        var closed = new List<object>();
        var tracked = new List<IAnalyticEvent>();
        var container = new ExportContainer([typeof(IChartTutorialViewModel).Assembly, typeof(Theme).Assembly]);
        container.RegisterInstance(Stub.Of<INavigationService>(("TryDisposeAndClose", (Func<object[], object>)(args => { closed.Add(args[0]); return null; }))));
        container.RegisterInstance(Stub.Of<IAnalyticService>(("Track", (Func<object[], object>)(args => { tracked.Add((IAnalyticEvent)args[0]); return null; }))));
        var tutorial = container.Resolve<IChartTutorialViewModel>();
        string Shown() => $"{tutorial.SelectedChartTutorialSlideViewModel.Title}|{tutorial.IsPreviousButtonVisible}|{tutorial.IsSkipOrDoneButtonVisible}|{tutorial.NextOrDoneButtonText}";

        Assert.Equal("Chart scroll|False|True|Next", Shown());
        tutorial.NextOrDoneCommand.Execute();
        Assert.Equal("Resize chart panels|True|False|Done", Shown());
        tutorial.PreviousCommand.Execute();
        Assert.Equal("Chart scroll|False|True|Next", Shown());
        tutorial.NextOrDoneCommand.Execute();
        tutorial.NextOrDoneCommand.Execute();
        var skipped = container.Resolve<IChartTutorialViewModel>();
        skipped.SkipOrDoneCommand.Execute();

        Assert.NotSame(tutorial, skipped);
        Assert.Equal([tutorial, skipped], closed);
        Assert.Equal([new ChartTutorialFinished(), new ChartTutorialSkipped(ChartTutorialSkippedMethod.Skipped)], tracked);
    }
}
