using System;
using Android.Graphics;
using Android.Views;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// The line colour of a Trading Central level: the pivot in the theme blue, levels above and below
/// in the positive and negative colours. Colours are resolved against the view's theme.
/// </summary>
public sealed class TargetLevelLineColorConverter : ValueConverter<TradingCentralLevelColor, Color>
{
    private readonly View _view;

    public TargetLevelLineColorConverter(View view)
    {
        _view = view;
    }

    protected override Color TypedConvert(TradingCentralLevelColor value, object parameter) => ToColor(_view, value);

    public static Color ToColor(View view, TradingCentralLevelColor value)
    {
        return value switch
        {
            TradingCentralLevelColor.Pivot => view.GetMaterialColor(Resource.Attribute.ctraderBlue),
            TradingCentralLevelColor.PositiveAccent => view.GetMaterialColor(Resource.Attribute.colorPositive),
            TradingCentralLevelColor.NegativeAccent => view.GetMaterialColor(Resource.Attribute.colorNegative),
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null),
        };
    }
}
