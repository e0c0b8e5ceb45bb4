/*
 * Runs the tutorial dialog over the slide list from a factory. It keeps one selected slide and
 * derives button visibility and text from that slide's index. Selecting a slide sets its
 * IsSelected flag and clears the flag on every other slide. The commands either move the index by
 * a clamped step or close the dialog. Each close tracks exactly one analytics event and then asks
 * navigation to dispose and close this view model.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Analytic.Events.Chart.Tutorial;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.FullScreenChart;

/// <summary>
/// The chart tutorial: pages through its slides from the first; Next moves on and, on the last slide, reads Done and
/// closes it (finished), as does Skip on the other slides (skipped); Previous goes back a slide.
/// </summary>
[Export(InstanceKind.Transient, typeof(IChartTutorialViewModel))]
public sealed class ChartTutorialViewModel : DialogViewModelBase, IChartTutorialViewModel
{
    private readonly INavigationService _navigationService;
    private readonly IAnalyticService _analyticService;
    private readonly List<ITabViewModel> _slides;
    private ITabViewModel _selectedSlide;

    public ChartTutorialViewModel(IChartTutorialSlideViewModelListFactory slideListFactory,
        INavigationService navigationService, IMobileRelayCommandFactory mobileRelayCommandFactory,
        IAnalyticService analyticService)
    {
        _navigationService = navigationService;
        _analyticService = analyticService;
        _slides = slideListFactory.Create();
        Items = _slides.AsUIThreadCollection();
        // Slide 0 is indexed directly, so the factory must return at least one slide. An empty
        // list throws here.
        SelectedChartTutorialSlideViewModel = _slides[0];
        NextOrDoneCommand = mobileRelayCommandFactory.Create(NextOrDone).AddTo(CompositeDisposable);
        PreviousCommand = mobileRelayCommandFactory.Create(() => Select(-1)).AddTo(CompositeDisposable);
        SkipOrDoneCommand = mobileRelayCommandFactory.Create(SkipOrDone).AddTo(CompositeDisposable);
    }

    public override string Title => MobileStrings.Tutorial;

    public override string AnalyticScreenId => AnalyticScreen.ChartTutorialDialog;

    public IUIThreadCollection<ITabViewModel> Items { get; }

    public ITabViewModel SelectedChartTutorialSlideViewModel
    {
        get => _selectedSlide;
        set
        {
            // SetProperty returns false when the value is unchanged, so selecting the same slide
            // again skips the flag loop and the notifications.
            if (!SetProperty(ref _selectedSlide, value))
            {
                return;
            }

            foreach (var slide in _slides)
            {
                slide.IsSelected = slide == value;
            }

            // These three properties depend on the selected index and have no fields of their own,
            // so they are raised by hand on every change.
            RaisePropertyChanged(nameof(IsPreviousButtonVisible));
            RaisePropertyChanged(nameof(IsSkipOrDoneButtonVisible));
            RaisePropertyChanged(nameof(NextOrDoneButtonText));
        }
    }

    public IMobileCommand NextOrDoneCommand { get; }
    public IMobileCommand PreviousCommand { get; }
    public IMobileCommand SkipOrDoneCommand { get; }

    public bool IsSkipOrDoneButtonVisible => !IsLastSlide;
    /// <summary>
    /// With a single slide, that slide is both first and last. Previous and Skip are then hidden,
    /// and Next reads Done.
    /// </summary>
    public bool IsPreviousButtonVisible => _slides.IndexOf(_selectedSlide) > 0;
    public string NextOrDoneButtonText => IsLastSlide ? MobileStrings.Done : MobileStrings.Next;

    private bool IsLastSlide => _slides.IndexOf(_selectedSlide) == _slides.Count - 1;

    private void Select(int step)
    {
        // Clamping keeps the index in range. With four slides on index 3, a step of +1 gives 4,
        // which clamps to 3. On index 0, a step of -1 stays at 0. Selecting the same slide again
        // then changes nothing.
        SelectedChartTutorialSlideViewModel = _slides[Math.Clamp(_slides.IndexOf(_selectedSlide) + step, 0, _slides.Count - 1)];
    }

    private void NextOrDone()
    {
        // On the last slide, Next acts as Done and closes the dialog instead of moving on.
        if (IsLastSlide)
        {
            Close(new ChartTutorialFinished());
            return;
        }

        Select(1);
    }

    private void SkipOrDone()
    {
        // On the last slide this tracks finished; on any earlier slide it tracks skipped.
        Close(IsLastSlide ? new ChartTutorialFinished() : new ChartTutorialSkipped(ChartTutorialSkippedMethod.Skipped));
    }

    private void Close(IAnalyticEvent analyticEvent)
    {
        // Analytics is tracked before navigation is asked to dispose and close this view model.
        _analyticService.Track(analyticEvent);
        _navigationService.TryDisposeAndClose(this);
    }

    public override void Dispose()
    {
        // This view model owns the slides and disposes them, together with the UI-thread
        // collection that wraps them. The commands go with CompositeDisposable in the base class.
        foreach (var slide in _slides)
        {
            slide.Dispose();
        }

        Items.Dispose();
        base.Dispose();
    }
}
