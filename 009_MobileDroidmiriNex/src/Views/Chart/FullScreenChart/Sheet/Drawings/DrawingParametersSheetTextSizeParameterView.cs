/*
 * Shows a text size parameter as its number, underlined with a span, inside a tappable text view.
 * The TextSize value is turned into a string and rendered by SetText whenever it changes.
 * IsSelected drives the text view's Selected state and whether the separate underline view below
 * the cell is transparent.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using ICharSequence = Java.Lang.ICharSequence;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Drawings
{
    public sealed class DrawingParametersSheetTextSizeParameterView : BindableView<DrawingParametersSheetTextSizeParameterView, IDrawingParametersSheetTextSizeParameterViewModel>
    {
        public DrawingParametersSheetTextSizeParameterView(Context context, IAttributeSet attributeSet = null)
            : base(context, attributeSet)
        {
        }

        protected override int LayoutId => Resource.Layout.DrawingParametersSheetTextSizeParameterView;

        protected override void CreateBindings(BindingDescriptionSet<DrawingParametersSheetTextSizeParameterView, IDrawingParametersSheetTextSizeParameterViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            bindingSet.BindOneWay(TextView, (v, value) => v.Selected = value, vm => vm.IsSelected)
                      .BindClick(TextView, vm => vm.TapCommand)
                      .BindOneWay(TextView, SetText, vm => vm.TextSize)
                      .BindVisibility(StartDividerView, vm => vm.IsGroupStarter)
                      .BindOneWay(Underline, (v, value) => v.SetBackgroundColor(value ? Color.Transparent : v.GetMaterialColor(Resource.Attribute.colorOutlineVariant)), v => v.IsSelected);
        }

        private static void SetText(TextView textView, int fontSize)
        {
            // For a size of 14 this yields "14", and the span below then covers indexes 0 to 2,
            // which is the whole string.
            var fontSizeText = fontSize.ToString();
            var spannableString = new SpannableString(fontSizeText);
            // ExclusiveExclusive keeps text inserted at either edge out of the underline span; the
            // span runs from the first character to the end.
            spannableString.SetSpan(new UnderlineSpan(), 0, fontSizeText.Length, SpanTypes.ExclusiveExclusive);
            // The cast picks the ICharSequence overload so the span is kept, and
            // BufferType.Spannable keeps the text stored as spannable.
            textView.SetText((ICharSequence)spannableString, TextView.BufferType.Spannable);
        }

        private TextView TextView => FindViewById<TextView>(Resource.Id.textView);

        private View StartDividerView => FindViewById<View>(Resource.Id.startDividerView);

        private View Underline => FindViewById<View>(Resource.Id.underline);
    }
}
