/*
 * Shows one colour choice in the drawing parameters sheet. The image is tinted with the view
 * model's ARGB colour, and its Selected state follows the view model's IsSelected, so the drawable
 * can show which colour is chosen.
 */
using Android.Content;
using Android.Util;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Drawings;

public sealed class DrawingParametersSheetColorParameterView :
    DrawingParametersSheetParameterViewBase<DrawingParametersSheetColorParameterView, IDrawingParametersSheetColorParameterViewModel>
{
    public DrawingParametersSheetColorParameterView(Context context) : base(context, null)
    {
    }

    public DrawingParametersSheetColorParameterView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
    {
    }

    protected override bool ShouldTint => false;

    protected override void CreateBindings(BindingDescriptionSet<DrawingParametersSheetColorParameterView, IDrawingParametersSheetColorParameterViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // The Argb value goes through ArgbToColorConverter into the image tint. The image is
        // therefore recoloured whenever the view model's colour changes, with no new drawable.
        bindingSet
            .BindImageTintFromColor(ImageView, vm => vm.Argb, ArgbToColorConverter.Instance)
            .BindOneWay(ImageView, (v, value) => v.Selected = value, vm => vm.IsSelected);
    }
}
