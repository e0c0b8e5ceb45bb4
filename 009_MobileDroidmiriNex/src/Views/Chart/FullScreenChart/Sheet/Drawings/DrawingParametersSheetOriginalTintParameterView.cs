/*
 * Shows one drawing parameter option whose image keeps its own colours. After the base class
 * bindings, its only binding copies the view model's IsSelected into the image's Selected state.
 */
using Android.Content;
using Android.Util;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Drawings;

public sealed class DrawingParametersSheetOriginalTintParameterView :
    DrawingParametersSheetParameterViewBase<DrawingParametersSheetOriginalTintParameterView, IDrawingParametersSheetOriginalTintParameterViewModel>
{
    /// <summary>
    /// The optional attribute set lets one constructor serve both creation from code and creation
    /// from XML.
    /// </summary>
    public DrawingParametersSheetOriginalTintParameterView(Context context, IAttributeSet? attributeSet = null) : base(context, attributeSet)
    {
    }

    /// <summary>
    /// Like the colour option view, this view reports false for ShouldTint, but it adds no tint
    /// binding.
    /// </summary>
    protected override bool ShouldTint => false;

    protected override void CreateBindings(BindingDescriptionSet<DrawingParametersSheetOriginalTintParameterView, IDrawingParametersSheetOriginalTintParameterViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // IsSelected drives only the image's Selected flag, so a selected look must come from the
        // drawable itself.
        bindingSet
            .BindOneWay(ImageView, (v, value) => v.Selected = value, vm => vm.IsSelected);
    }
}
