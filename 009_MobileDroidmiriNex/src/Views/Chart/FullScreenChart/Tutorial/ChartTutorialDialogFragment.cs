/*
 * Shows the chart tutorial as a dialog, one slide at a time. The selected slide view model is
 * bound one way to ShowSlide, which writes the slide's title and subtitle and starts its
 * animation. The buttons take their visibility, their clicks and the Next/Done text from the view
 * model. Previous and Skip get fixed localized text.
 */
using Android.Views;
using Android.Widget;
using Com.Airbnb.Lottie;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Chart.FullScreenChart;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Tutorial;

/// <summary>
/// The chart tutorial: the selected slide's animation, title and text, with Previous, Next (Done on the last slide)
/// and Skip.
/// </summary>
public sealed class ChartTutorialDialogFragment : BaseDialogFragmentWithLayout<IChartTutorialViewModel>
{
    protected override int LayoutId => Resource.Layout.chart_tutorial_dialog;

    /// <summary>
    /// Each of these properties looks its view up by id on every access. The null-forgiving
    /// operator means the layout must contain all six ids.
    /// </summary>
    private LottieAnimationView AnimationView => FindViewById<LottieAnimationView>(Resource.Id.chart_tutorial_animation)!;
    private TextView TitleTextView => FindViewById<TextView>(Resource.Id.chart_tutorial_title)!;
    private TextView SubtitleTextView => FindViewById<TextView>(Resource.Id.chart_tutorial_subtitle)!;
    private Button PreviousButton => FindViewById<Button>(Resource.Id.chart_tutorial_previous_button)!;
    private Button NextOrDoneButton => FindViewById<Button>(Resource.Id.chart_tutorial_next_button)!;
    private Button SkipButton => FindViewById<Button>(Resource.Id.chart_tutorial_skip_button)!;

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseDialogFragmentWithLayout<IChartTutorialViewModel>, IChartTutorialViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // ShowSlide runs every time SelectedChartTutorialSlideViewModel changes. A value that is
        // not an IChartTutorialSlideViewModel reaches it as null.
        bindingSet
            .BindOneWay(this, (fragment, slide) => fragment.ShowSlide(slide as IChartTutorialSlideViewModel), vm => vm.SelectedChartTutorialSlideViewModel)
            .BindText(NextOrDoneButton, vm => vm.NextOrDoneButtonText)
            .BindVisibility(PreviousButton, vm => vm.IsPreviousButtonVisible)
            .BindVisibility(SkipButton, vm => vm.IsSkipOrDoneButtonVisible)
            .BindClick(PreviousButton, vm => vm.PreviousCommand)
            .BindClick(NextOrDoneButton, vm => vm.NextOrDoneCommand)
            .BindClick(SkipButton, vm => vm.SkipOrDoneCommand);
    }

    protected override void Localize(View view)
    {
        base.Localize(view);

        // Only the buttons with fixed captions are localized. The Next/Done text comes from the
        // binding.
        PreviousButton.Text = MobileStrings.Previous;
        SkipButton.Text = MobileStrings.Skip;
    }

    /// <summary>
    /// With a null slide, both texts become null and the animation view gets a null file name.
    /// PlayAnimation then restarts the animation every time the slide changes.
    /// </summary>
    private void ShowSlide(IChartTutorialSlideViewModel slide)
    {
        TitleTextView.Text = slide?.Title;
        SubtitleTextView.Text = slide?.Subtitle;
        AnimationView.SetAnimation(slide?.LottieFileName);
        AnimationView.PlayAnimation();
    }
}
