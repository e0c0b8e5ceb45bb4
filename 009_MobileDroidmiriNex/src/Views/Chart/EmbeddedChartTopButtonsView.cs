/*
 * Top button strip of the embedded chart. It shows the current chart frame period as text and
 * routes taps on its buttons to view model commands.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.EmbeddedChart;
using System.Linq.Expressions;

namespace Mobile.Droid.miriNex.Views.Chart
{
    [Register("mirinex.EmbeddedChartTopButtonsView")]
    public sealed class EmbeddedChartTopButtonsView
        : BindableConstraintView<EmbeddedChartTopButtonsView, IEmbeddedChartViewModel>
    {
        public EmbeddedChartTopButtonsView(Context context)
            : base(context, null)
        {
        }

        public EmbeddedChartTopButtonsView(Context context, IAttributeSet attributeSet)
            : base(context, attributeSet)
        {
        }

        protected override int LayoutId  => Resource.Layout.embedded_chart_top_buttons_view;

        /// <summary>
        /// Each accessor runs FindViewById on every use and assumes the layout contains the id.
        /// </summary>
        private AppCompatImageButton FullScreenButton => FindViewById<AppCompatImageButton>(Resource.Id.embedded_chart_full_screen_button)!;

        private FrameLayout ChartFramePeriodButtonArea => FindViewById<FrameLayout>(Resource.Id.embedded_chart_frame_period_holder)!;

        private TextView ChartFramePeriodTextView => FindViewById<TextView>(Resource.Id.embedded_chart_frame_period_text)!;

        protected override void CreateBindings(BindingDescriptionSet<EmbeddedChartTopButtonsView, IEmbeddedChartViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // ChartFramePeriodToStringConverter turns the period value into the label text, and
            // the text follows changes to the period view model.
            bindingSet.BindText(
                ChartFramePeriodTextView,
                vm => vm.ChartFramePeriodViewModel.ChartFramePeriod,
                Mobile.ViewModels.Converters.ChartFramePeriodToStringConverter.Instance);

            bindingSet
               .BindClick(FullScreenButton, vm => vm.ShowFullScreenChartCommand);

            // The frame period area takes both a short tap and a long tap, each bound to its own
            // time frame command on the same target view.
            bindingSet
               .BindClick(ChartFramePeriodButtonArea, vm => vm.SwitchTimeFrameShortTapCommand)
               .BindLongClick(ChartFramePeriodButtonArea, vm => vm.SwitchTimeFrameLongTapCommand);
        }
    }
}
