using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Mobile.Domain.Copy.Roi;
using Mobile.Droid.miriNex.Views.Extensions;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.RoiChart;

/// <summary>
/// The ROI line of a strategy: the values in time order across the width, scaled between their
/// lowest and highest value (zero always inside), with the zero line. The line takes the positive
/// colour for a live strategy and the neutral one for a demo strategy.
/// </summary>
public class RoiChartCanvasView : View
{
    private readonly Paint _linePaint = new() { AntiAlias = true, StrokeWidth = 3f };
    private readonly Paint _zeroLinePaint = new() { AntiAlias = true, StrokeWidth = 1f };
    private readonly Path _path = new();
    private IReadOnlyList<Roi> _rois = [];
    private bool _isLive;

    public RoiChartCanvasView(Context context, IAttributeSet attrs = null) : base(context, attrs)
    {
        _linePaint.SetStyle(Paint.Style.Stroke);
        _zeroLinePaint.SetStyle(Paint.Style.Stroke);
    }

    public IReadOnlyList<Roi> Rois
    {
        get => _rois;
        set
        {
            _rois = value ?? [];
            Invalidate();
        }
    }

    public bool IsLive
    {
        get => _isLive;
        set
        {
            _isLive = value;
            Invalidate();
        }
    }

    protected override void OnDraw(Canvas canvas)
    {
        base.OnDraw(canvas);

        if (_rois.Count < 2 || Width == 0 || Height == 0)
            return;

        double min = 0, max = 0;
        foreach (var roi in _rois)
        {
            if (roi.RoiValueInPercent < min) min = roi.RoiValueInPercent;
            if (roi.RoiValueInPercent > max) max = roi.RoiValueInPercent;
        }

        var range = max - min;
        float YOf(double value) => range == 0 ? Height / 2f : (float)(Height - (value - min) / range * Height);

        var first = _rois[0].DateTime;
        var span = (_rois[_rois.Count - 1].DateTime - first).TotalSeconds;
        _path.Reset();
        for (var i = 0; i < _rois.Count; i++)
        {
            // Spread by time; equal times fall back to even spacing.
            var x = span > 0 ? (float)((_rois[i].DateTime - first).TotalSeconds / span * Width) : (float)Width * i / (_rois.Count - 1);
            var y = YOf(_rois[i].RoiValueInPercent);
            if (i == 0)
                _path.MoveTo(x, y);
            else
                _path.LineTo(x, y);
        }

        _zeroLinePaint.Color = this.GetMaterialColor(Resource.Attribute.colorOutlineVariant);
        canvas.DrawLine(0, YOf(0), Width, YOf(0), _zeroLinePaint);

        _linePaint.Color = this.GetMaterialColor(_isLive ? Resource.Attribute.colorPositive : Resource.Attribute.colorNeutral);
        canvas.DrawPath(_path, _linePaint);
    }
}
