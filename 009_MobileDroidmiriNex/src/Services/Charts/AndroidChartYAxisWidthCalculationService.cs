/*
 * Supplies the pixel sizes that the chart Y-axis width calculation needs. The default width and
 * left offset are resource dimensions read once in the constructor. The placeholder width is
 * measured from text drawn with a paint obtained from PaintCache, so repeated calls with an equal
 * key reuse one paint.
 */
using global::Android.App;
using global::Android.Graphics;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Services.Cache;
using Mobile.ViewModels.Chart.Services;
using Mobile.Views.Canvas;
using static Core.Tools.Extensions.CastExtensions;

namespace Mobile.Droid.miriNex.Services.Charts;

public class AndroidChartYAxisWidthCalculationService : ChartYAxisWidthCalculationServiceBase
{
    private readonly float _textSize;

    public AndroidChartYAxisWidthCalculationService()
    {
        var resources = Application.Context.Resources;
        // GetDimension returns the size already scaled to device pixels, so all three values are
        // in pixels.
        _textSize = resources.GetDimension(Resource.Dimension.material_text_subhead);
        DefaultWidth = resources.GetDimension(Resource.Dimension.ctid_indicator_max_y_axis_width).ToInt();
        LeftOffset = resources.GetDimension(Resource.Dimension.ctid_chart_start_padding_20).ToInt();
    }

    protected override int LeftOffset { get; }
    protected override int DefaultWidth { get; }

    protected sealed override int GetPlaceholderWidth(string placeholderValue)
    {
        var paintKey = new PaintKey(Color.White.AsArgb(),
                                    0,
                                    FillType.Fill,
                                    true,
                                    _textSize,
                                    default(LineType),
                                    default(Cap?),
                                    false,
                                    default(ColorFilterSettings),
                                    0f,
                                    LineJoin.Miter,
                                    false,
                                    false);

        var paint = PaintCache.Instance.GetImmutablePaint(paintKey);

        var rect = new Rect(0, 0, 0, 0);
        // GetTextBounds fills rect with the tight box around the drawn glyphs, so the result is
        // the placeholder's drawn width in pixels. placeholderValue must not be null, because its
        // Length is read.
        paint.GetTextBounds(placeholderValue, 0, placeholderValue.Length, rect);

        return rect.Width();
    }
}
