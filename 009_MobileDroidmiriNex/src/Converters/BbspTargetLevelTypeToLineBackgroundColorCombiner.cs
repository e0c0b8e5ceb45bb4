/*
 * Picks the background colour for a chart target level line from the level's type and the current
 * chart background.
 */
using Android.Graphics;
using Android.Views;
using Core.Binding.Combiners;
using Core.Tools.System;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Chart.Targets.Bbsp.Levels;

namespace Mobile.Droid.miriNex.Converters;

public sealed class BbspTargetLevelTypeToLineBackgroundColorCombiner : ValueCombiner<BbspLevelType, Argb, Color>
{
    /// <summary>
    /// The view is used to resolve the colour resource and theme attribute in the context of that
    /// view.
    /// </summary>
    private readonly View _view;

    public BbspTargetLevelTypeToLineBackgroundColorCombiner(View view)
    {
        _view = view;
    }

    /// <summary>
    /// Forecast uses a colour resource, and BuyLimit and SellStop use a theme attribute. Every
    /// other type falls back to the chart background, so the line background matches the chart.
    /// </summary>
    protected override Color Convert(BbspLevelType levelType, Argb chartBackgroundArgb)
    {
        return levelType switch
        {
            BbspLevelType.Forecast => _view.GetColorById(Resource.Color.orderAskColor),
            BbspLevelType.BuyLimit or BbspLevelType.SellStop => _view.GetMaterialColor(Resource.Attribute.ctraderBlue),
            _ => chartBackgroundArgb.ToAndroidColor(),
        };
    }
}
