using Android.Graphics;
using Android.Views;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Chart.Targets.Bbsp.Levels;

namespace Mobile.Droid.miriNex.Views.Chart.Targets.Bbsp;

/// <summary>
/// The line colour of a BBSP level: the forecast takes the ask colour, the entry levels the theme
/// blue. Colours are resolved against the view's context on each call.
/// </summary>
public static class BbspLevelTypeExtensions
{
    public static Color ToColor(this BbspLevelType levelType, View view)
    {
        return levelType switch
        {
            BbspLevelType.Forecast => view.GetColorById(Resource.Color.orderAskColor),
            _ => view.GetMaterialColor(Resource.Attribute.ctraderBlue),
        };
    }
}
