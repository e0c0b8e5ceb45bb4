/*
 * Shared main-thread base for placed drawings with an outline and a fill, storing both fill color
 * and fill opacity in the JSON parameters' FillColor. FillArgb exposes that color fully opaque,
 * while FillOpacityPercent maps to its alpha byte. Setting the opacity rewrites the alpha and
 * raises settings-changed. Setting the color keeps the stored alpha, and the change is announced
 * only through SetFillArgbIncludingLevels.
 */
using System;

using Core.Protobuf;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.System;

using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Drawings.Fillable;

public abstract class MainThreadDrawingWithLinesAndFillBase<TJson, TParametersJson>(
	TJson drawingJson,
	string originalDrawingId)
	: MainThreadDrawingWithLinesBase<TJson, TParametersJson>(drawingJson, originalDrawingId),
		IMainThreadDrawingWithLinesAndFill
	where TJson : DrawingBaseJson<TParametersJson>
	where TParametersJson : FillableDrawingParametersJson
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger("MainThreadDrawingWithLinesAndFillBase");

	/// <summary>
	/// Converts the stored alpha to a percent with integer division; for example, alpha 128 gives
	/// 12800 / 255 = 50. With no FillColor the result is 0.
	/// </summary>
	private int _fillOpacityPercent = drawingJson.Parameters.FillColor?.A * 100 / 255 ?? 0;

	public override int MaxOpacity => 100;
	public override int MinOpacity => 5;

	public virtual int MinFillOpacity => 0;
	public virtual int MaxFillOpacity => 60;

	public Argb FillArgb
	{
		// With no FillColor the color reads as opaque white.
		get => Parameters.FillColor?.WithAlpha(255) ?? Argb.From((byte)255, 255, 255, 255);

		protected set
		{
			// Keeps the current alpha, or 0 when no FillColor exists yet.
			var newValue = value.WithAlpha(Parameters.FillColor?.A ?? 0);

			if (Parameters.FillColor == newValue)
			{
				return;
			}

			Parameters.FillColor = newValue;
		}
	}

	public int FillOpacityPercent
	{
		// Reports MinFillOpacity whenever no FillColor is set.
		get => Parameters.FillColor is null ? MinFillOpacity : _fillOpacityPercent;

		set
		{
			if (_fillOpacityPercent == value)
			{
				return;
			}

			if (value < MinFillOpacity || value > MaxFillOpacity)
			{
				_logger.Info($"MinFillOpacity: {MinFillOpacity}, MaxFillOpacity: {MaxFillOpacity}, value: {value}");
				_logger.Info(Environment.StackTrace);
				_logger.DevError("Fill Opacity is out of range");

				// Out-of-range input is logged and replaced by MaxFillOpacity rather than clamped
				// to the nearer bound; SetFillOpacitySafe clamps instead.
				value = MaxFillOpacity;
			}

			// For example, 50 percent gives 12750 / 100 = 127.
			var alpha = value * 255 / 100;

			if (Parameters.FillColor?.A == alpha)
			{
				return;
			}

			_fillOpacityPercent = value;

			Parameters.FillColor = FillArgb.WithAlpha((byte)alpha);

			RaiseSettingsChanged();
		}
	}

	public void SetFillOpacitySafe(int opacityPercent)
	{
		FillOpacityPercent = Math.Clamp(opacityPercent, MinFillOpacity, MaxFillOpacity);
	}

	public void SetFillArgbIncludingLevels(Argb color)
	{
		FillArgb = color;
		RaiseSettingsChanged();
	}
}
