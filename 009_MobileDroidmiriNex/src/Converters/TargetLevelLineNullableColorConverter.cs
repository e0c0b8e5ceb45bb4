using Android.Graphics;
using Android.Views;
using Core.Binding.Converters;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// The level's colour for a property that takes an optional colour, such as the filled label of a
/// pivot line.
/// </summary>
public sealed class TargetLevelLineNullableColorConverter : ValueConverter<TradingCentralLevelColor, Color?>
{
    private readonly View _view;

    public TargetLevelLineNullableColorConverter(View view)
    {
        _view = view;
    }

    protected override Color? TypedConvert(TradingCentralLevelColor value, object parameter) => TargetLevelLineColorConverter.ToColor(_view, value);
}
