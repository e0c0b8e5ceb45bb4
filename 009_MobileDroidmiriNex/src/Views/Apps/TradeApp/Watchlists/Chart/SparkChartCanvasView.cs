using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.Chart;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Watchlists.Chart;

/// <summary>
/// The small price line of a watchlist row: the points are spread evenly across the width and
/// scaled between their lowest and highest value; the line takes the colour of the direction
/// (up positive, down negative, else neutral).
/// </summary>
public class SparkChartCanvasView : View
{
    private readonly Paint _linePaint = new() { AntiAlias = true, StrokeWidth = 2f };
    private readonly Path _path = new();
    private IReadOnlyList<double> _points = [];
    private SparkChartDirectionType _directionType;

    public SparkChartCanvasView(Context context, IAttributeSet attrs = null) : base(context, attrs)
    {
        _linePaint.SetStyle(Paint.Style.Stroke);
    }

    public IReadOnlyList<double> Points
    {
        get => _points;
        set
        {
            _points = value ?? [];
            Invalidate();
        }
    }

    public SparkChartDirectionType DirectionType
    {
        get => _directionType;
        set
        {
            _directionType = value;
            Invalidate();
        }
    }

    protected override void OnDraw(Canvas canvas)
    {
        base.OnDraw(canvas);

        if (_points.Count < 2 || Width == 0 || Height == 0)
            return;

        var min = double.MaxValue;
        var max = double.MinValue;
        foreach (var point in _points)
        {
            if (point < min) min = point;
            if (point > max) max = point;
        }

        var range = max - min;
        var stepX = (float)Width / (_points.Count - 1);

        _path.Reset();
        for (var i = 0; i < _points.Count; i++)
        {
            // A flat series is drawn through the middle.
            var y = range == 0 ? Height / 2f : (float)(Height - (_points[i] - min) / range * Height);
            if (i == 0)
                _path.MoveTo(0, y);
            else
                _path.LineTo(i * stepX, y);
        }

        _linePaint.Color = this.GetMaterialColor(_directionType switch
        {
            SparkChartDirectionType.Positive => Resource.Attribute.colorPositive,
            SparkChartDirectionType.Negative => Resource.Attribute.colorNegative,
            _ => Resource.Attribute.colorNeutral
        });
        canvas.DrawPath(_path, _linePaint);
    }
}
