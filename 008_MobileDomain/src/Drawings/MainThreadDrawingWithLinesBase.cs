/*
 * Adds line settings to a JSON-backed drawing: colour, width, dash, magnet and an opacity percent.
 * Opacity is kept both as a cached percent and as the alpha of the stored colour. The Argb setter
 * preserves the alpha, and the OpacityPercent setter rewrites it, so the two stay consistent.
 * Plain property setters change only the JSON, while the SetXIncludingLevels methods, the magnet
 * setter and a changed opacity also raise SettingsChanged.
 */
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Extensions;
using System;

namespace Mobile.Domain.Drawings;

public abstract class MainThreadDrawingWithLinesBase<TJson, TParametersJson>(
  TJson drawingJson,
  string originalDrawingId)
  : MainThreadDrawingBase<TJson, TParametersJson>(drawingJson, originalDrawingId),
    IMainThreadDrawingWithOpacity
  where TJson : DrawingBaseJson<TParametersJson>
  where TParametersJson : CommonLineDrawingParametersJson
{
  /// <summary>
  /// Percent comes from the stored alpha rounded to the nearest, so alpha 89 gives 35. A missing
  /// colour gives 0.
  /// </summary>
  private int _opacityPercent =
    (drawingJson.Parameters.NotNull().Color?.A * 100 + 127)
          / 255
       ?? 0;

  public int LineDash
  {
    // The dash is the StrokeType enum value stored in the JSON, cast to and from int.
    get => (int)Parameters.Stroke;
    protected set => Parameters.Stroke = (StrokeType)value;
  }

  public int LineWidth
  {
    // A missing width reads as 1, which matches the provider's default width.
    get => Parameters.Width ?? 1;
    protected set => Parameters.Width = value;
  }

  public Argb Argb
  {
    // The getter always reports full alpha, because opacity is exposed separately; with no stored
    // colour it returns opaque white.
    get => Parameters.Color?.WithAlpha(255) ?? Argb.From(255, 255, 255, 255);

    protected set
    {
      // The stored alpha is kept, or the alpha for MinOpacity when there is no colour yet, so setting
      // the colour never changes the opacity.
      var newValue = value.WithAlpha(Parameters.Color?.A ?? (byte)(MinOpacity * 255 / 100));

      if (Parameters.Color == newValue)
      {
        return;
      }

      // On the first colour the cached percent becomes MinOpacity, matching the alpha written
      // above. With MinOpacity 5 that alpha is 5*255/100 = 12, and (12*100+127)/255 reads back as
      // 5.
      if (Parameters.Color is null)
      {
        _opacityPercent = MinOpacity;
      }

      Parameters.Color = newValue;
    }
  }

  public override MagnetType MagnetType
  {
    get => Parameters.Magnet ?? default;
    set
    {
      Parameters.Magnet = value;
      RaiseSettingsChanged();
    }
  }

  /// <summary>
  /// Процент от 0 до 100.
  /// </summary>
  public int OpacityPercent
  {
    // While there is no colour, this reports MinOpacity whatever the cached value holds.
    get =>
      Parameters.Color is not null
        ? _opacityPercent
        : MinOpacity;
    set
    {
      if (_opacityPercent == value)
      {
        return;
      }

      // An out-of-range value logs and falls back to MaxOpacity rather than to the nearest bound,
      // so 3 becomes 100; SetOpacitySafe clamps first, so 3 there becomes 5.
      if (value < MinOpacity
          || value > MaxOpacity)
      {
        _logger.Info($"MinOpacity: {MinOpacity}, MaxOpacity: {MaxOpacity}, value: {value}");
        _logger.Info(Environment.StackTrace);
        _logger.DevError("Opacity is out of range");
        _opacityPercent = MaxOpacity;
      }
      else
      {
        _opacityPercent = value;
      }

      // Rounded to the nearest, so 35% writes alpha 89, which reads back as 35.
      var alpha = (_opacityPercent * 255 + 50) / 100;

      // By this point the cached percent is already updated, so an unchanged alpha returns without
      // writing the colour or raising SettingsChanged.
      if (Parameters.Color?.A == alpha)
      {
        return;
      }

      // Argb returns the colour at full alpha, or white when there is none, and only the alpha is
      // replaced here.
      Parameters.Color = Argb.WithAlpha((byte)alpha);
      
      RaiseSettingsChanged();
    }
  }

  /// <summary>
  /// Subclasses may override both bounds; SetOpacitySafe and the range check in OpacityPercent use
  /// the overridden values.
  /// </summary>
  public virtual int MinOpacity => 5;

  public virtual int MaxOpacity => 100;

  public void SetOpacitySafe(int opacityPercent) =>
    OpacityPercent = Math.Clamp(opacityPercent, MinOpacity, MaxOpacity);

  public virtual void SetArgbIncludingLevels(Argb argb)
  {
    Argb = argb;
    RaiseSettingsChanged();
  }

  public virtual void SetLineDashIncludingLevels(int lineDash)
  {
    LineDash = lineDash;
    RaiseSettingsChanged();
  }

  public virtual void SetLineWidthIncludingLevels(int lineWidth)
  {
    LineWidth = lineWidth;
    RaiseSettingsChanged();
  }

  private static readonly ILogger _logger = LoggerFactory.GetClassLogger("MainThreadDrawingWithOpacity");
}
