/*
 * Gives the line colour for a chart target level type by delegating to the ToColor extension,
 * using the held view to resolve colours.
 */
using Android.Graphics;
using Android.Views;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.Views.Chart.Targets.Bbsp;
using Mobile.ViewModels.Chart.Targets.Bbsp.Levels;

namespace Mobile.Droid.miriNex.Converters;

public sealed class BbspTargetLevelTypeToLineColorConverter : ValueConverter<BbspLevelType, Color>
{
    /// <summary>
    /// The converter needs a view, so it has no shared static instance and one is built per view.
    /// </summary>
    private readonly View _view;

    public BbspTargetLevelTypeToLineColorConverter(View view)
    {
        _view = view;
    }

    protected override Color TypedConvert(BbspLevelType value, object parameter)
    {
        return value.ToColor(_view);
    }
}
