/*
 * Describes the chart tutorial dialog, which pages through tab view models in Items. Next,
 * Previous and Skip commands move through the pages. The visibility flags and NextOrDoneButtonText
 * let the view switch buttons and their labels on the last page or the first page.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Chart.FullScreenChart;

public interface IChartTutorialViewModel : IDialogViewModel, ITitleProvider, IAnalyticIdProvider
{
    IUIThreadCollection<ITabViewModel> Items { get; }

    /// <summary>
    /// This property is settable so that swiping in the view can change the page, as well as the
    /// commands.
    /// </summary>
    ITabViewModel SelectedChartTutorialSlideViewModel { get; set; }

    IMobileCommand NextOrDoneCommand { get; }
    IMobileCommand PreviousCommand { get; }
    IMobileCommand SkipOrDoneCommand { get; }

    bool IsSkipOrDoneButtonVisible { get; }
    bool IsPreviousButtonVisible { get; }
    string NextOrDoneButtonText { get; }
}
