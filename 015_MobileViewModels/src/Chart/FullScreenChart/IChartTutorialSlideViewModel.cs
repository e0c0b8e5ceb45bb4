/*
 * A single tutorial page. It is a tab with an analytic id and a title, plus a subtitle and the
 * name of a Lottie animation file to play.
 */
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Chart.FullScreenChart;

public interface IChartTutorialSlideViewModel : ITabViewModel, IAnalyticIdProvider, ITitleProvider
{
    string Subtitle { get; }
    string LottieFileName { get; }
}
