/*
 * Draws the crosshair over a chart panel and keeps the measured-distance text child in step with
 * it. Bindings copy the primary and measure points and the primary price and date-time texts into
 * properties whose setters call Invalidate. OnDraw then paints from those values. The measure
 * point gets lines but no labels, and its distance is shown in the MeasureText child instead.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Domain.Geometry;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Chart.Crosshair.Tool;

namespace Mobile.Droid.miriNex.Views.Chart.Crosshair;

/// <summary>
/// The crosshair over a panel: a horizontal and a vertical line through the crosshair point,
/// its price at the right edge and (unless hidden) its date and time at the bottom; when
/// measuring, the second crosshair too and the measured distance.
/// </summary>
[Register("mirinex.CrosshairToolPanelView")]
public class CrosshairToolPanelView : BindableView<CrosshairToolPanelView, ICrosshairToolPanelViewModel>
{
	/// <summary>
	/// The gap in pixels between a label and the line or edge it sits next to.
	/// </summary>
	private const float LabelPaddingInPixels = 4;
	private readonly Paint _linePaint = new() { StrokeWidth = 1 };
	private readonly Paint _textPaint = new();
	private PixelCoordinates? _primaryPoint;
	private PixelCoordinates? _measurePoint;
	private string _primaryPriceText;
	private string _primaryDateTimeText;

	public CrosshairToolPanelView(Context context, IAttributeSet attrs) : base(context, attrs)
	{
		// Colors and the text size come from resources. The text uses the line's color, so labels
		// match the lines.
		_linePaint.Color = Context!.Resources!.GetColor(Resource.Color.chart_crosshair_line, null);
		_textPaint.Color = _linePaint.Color;
		_textPaint.TextSize = Resources!.GetDimension(Resource.Dimension.chart_floating_text_size);
	}

	protected override int LayoutId => Resource.Layout.view_crosshair_tool_panel;

	private TextView MeasureText => FindViewById<TextView>(Resource.Id.crosshairMeasureText);

	/// <summary>
	/// Set to false to hide the bottom date-time label; the price label is unaffected.
	/// </summary>
	public bool ShowDateTimeLabel { get; set; } = true;

	public PixelCoordinates? PrimaryPoint
	{
		get => _primaryPoint;
		set
		{
			// Each setter stores the value and requests a redraw, so a new point or text shows on
			// the next frame.
			_primaryPoint = value;
			Invalidate();
		}
	}

	public PixelCoordinates? MeasurePoint
	{
		get => _measurePoint;
		set
		{
			_measurePoint = value;
			Invalidate();
		}
	}

	public string PrimaryPriceText
	{
		get => _primaryPriceText;
		set
		{
			_primaryPriceText = value;
			Invalidate();
		}
	}

	public string PrimaryDateTimeText
	{
		get => _primaryDateTimeText;
		set
		{
			_primaryDateTimeText = value;
			Invalidate();
		}
	}

	protected override void CreateBindings(BindingDescriptionSet<CrosshairToolPanelView, ICrosshairToolPanelViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		bindingSet
			.BindVisibility(this, vm => vm.IsActive)
			.BindOneWay(this, (v, value) => v.PrimaryPoint = value, vm => vm.PrimaryCrosshairPanelViewModel.PixelCoordinates)
			.BindOneWay(this, (v, value) => v.PrimaryPriceText = value, vm => vm.PrimaryCrosshairPanelViewModel.PriceText)
			.BindOneWay(this, (v, value) => v.PrimaryDateTimeText = value, vm => vm.PrimaryCrosshairPanelViewModel.DateTimeText)
			.BindOneWay(this, (v, value) => v.MeasurePoint = value, vm => vm.MeasureCrosshairPanelViewModel.PixelCoordinates)
			.BindVisibility(MeasureText, vm => vm.IsMeasureActive)
			.BindOneWay(MeasureText, (v, value) => v.Text = value, vm => vm.MeasuredPriceDistanceText);
	}

	protected override void OnDraw(Canvas canvas)
	{
		base.OnDraw(canvas);

		// With no primary point, nothing is drawn for it, not even its labels.
		if (PrimaryPoint is { } primary)
		{
			DrawCrosshair(canvas, primary);
			if (!string.IsNullOrEmpty(PrimaryPriceText))
			{
				// The price label is right-aligned to the view's edge. With Width 400 and text
				// measuring 60, it starts at x = 400 - 60 - 4 = 336, and its baseline sits 4
				// pixels above the horizontal line.
				canvas.DrawText(PrimaryPriceText, Width - _textPaint.MeasureText(PrimaryPriceText) - LabelPaddingInPixels,
					(float)primary.Y - LabelPaddingInPixels, _textPaint);
			}

			if (ShowDateTimeLabel && !string.IsNullOrEmpty(PrimaryDateTimeText))
			{
				// The date-time label starts 4 pixels right of the vertical line, with its
				// baseline 4 pixels above the bottom edge.
				canvas.DrawText(PrimaryDateTimeText, (float)primary.X + LabelPaddingInPixels, Height - LabelPaddingInPixels, _textPaint);
			}
		}

		if (MeasurePoint is { } measure)
		{
			// Only the two lines are drawn for the measure point.
			DrawCrosshair(canvas, measure);
		}
	}

	private void DrawCrosshair(Canvas canvas, PixelCoordinates point)
	{
		// Each line spans the view's full width or height.
		canvas.DrawLine(0, (float)point.Y, Width, (float)point.Y, _linePaint);
		canvas.DrawLine((float)point.X, 0, (float)point.X, Height, _linePaint);
	}
}
