/*
 * Fill-capable prototype base that keeps fill color and fill opacity percent in its own fields
 * instead of JSON, with the same range bounds as the placed-drawing base.
 */
using System;

using Core.Tools.System;

using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Drawings.Fillable;

public abstract class MainThreadDrawingWithLinesAndFillPrototypeBase(
	string symbolName,
	string instanceId,
	MagnetType magnetType,
	Argb argb,
	int lineWidth,
	int lineDash,
	int opacityPercent,
	Argb fillArgb,
	int fillOpacityPercent)
	: MainThreadDrawingWithLinesPrototypeBase(
		  symbolName,
		  instanceId,
		  magnetType,
		  argb,
		  lineWidth,
		  lineDash,
		  opacityPercent),
	  IMainThreadDrawingWithLinesAndFill
{
	public Argb FillArgb { get; protected set; } = fillArgb;

	private int _fillOpacityPercent = fillOpacityPercent;

	public int FillOpacityPercent
	{
		get => _fillOpacityPercent;
		// No range check here; SetFillOpacitySafe clamps to 0..60 by default before assigning.
		set
		{
			if (_fillOpacityPercent == value)
			{
				return;
			}

			_fillOpacityPercent = value;
			RaiseSettingsChanged();
		}
	}

	public override int MaxOpacity => 100;
	public override int MinOpacity => 5;

	public virtual int MinFillOpacity => 0;
	public virtual int MaxFillOpacity => 60;

	public void SetFillOpacitySafe(int opacityPercent)
	{
		FillOpacityPercent = Math.Clamp(opacityPercent, MinFillOpacity, MaxFillOpacity);
	}

	/// <summary>
	/// FillArgb's setter raises nothing itself, so this is where a color change is announced.
	/// </summary>
	public void SetFillArgbIncludingLevels(Argb color)
	{
		FillArgb = color;
		RaiseSettingsChanged();
	}
}
