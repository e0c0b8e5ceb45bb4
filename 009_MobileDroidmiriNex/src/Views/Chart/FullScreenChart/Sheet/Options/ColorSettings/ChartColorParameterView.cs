/*
 * Shows one chart colour parameter as a tappable row with an icon and a title, driven by its view
 * model through bindings set up in CreateBindings. A tap on the row or on the icon sends the same
 * TapCommand. IsSelected drives both the row's Selected state and the icon tint.
 * ChartColorParameter picks the icon image through a converter, and Title fills the text.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Mobile.Domain.Chart;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Options.ColorSettings
{
    public sealed class ChartColorParameterView
        : BindableView<ChartColorParameterView, IChartColorsParameterViewModel>
    {
        public ChartColorParameterView(Context context, IAttributeSet? attributeSet = null) : base(context,
            attributeSet)
        {
        }

        protected override int LayoutId => Resource.Layout.ChartColorParameterView;

        /// <summary>
        /// This is an expression-bodied property, so each access runs a new FindViewById lookup in
        /// the inflated layout.
        /// </summary>
        private TextView TextView => FindViewById<TextView>(Resource.Id.ChartColorParameterTextView);

        private ImageView ImageView => FindViewById<ImageView>(Resource.Id.ChartColorParameterImageView);

        protected override void CreateBindings(
            BindingDescriptionSet<ChartColorParameterView, IChartColorsParameterViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // Clicks are bound on both the row and the icon, so tapping either one reaches
            // TapCommand. For the tint, IsSelected true gives the theme's colorSecondary and false
            // gives colorBackgroundFloating.
            bindingSet
                .BindClick(this, x => x.TapCommand)
                .BindClick(ImageView, x => x.TapCommand)
                .BindOneWay(this, (v, value) => v.Selected = value, x => x.IsSelected)
                .BindImageResourceFromId(ImageView, x => x.ChartColorParameter,
                    ChartColorsParameterIconToImageIdConverter.Instance)
                .BindOneWay(
                    ImageView,
                    (v, value) =>
                        v.SetTint(v.GetMaterialColor(value ? Resource.Attribute.colorSecondary : Resource.Attribute.colorBackgroundFloating)),
                    x => x.IsSelected)
                .BindOneWay(TextView, SetTitle, x => x.Title);
        }

        /// <summary>
        /// The title is set with a Spannable buffer rather than a plain one, so the TextView keeps
        /// its text in spannable form.
        /// </summary>
        private static void SetTitle(TextView textView, string title) => textView.SetText(title, TextView.BufferType.Spannable);
    }
}
