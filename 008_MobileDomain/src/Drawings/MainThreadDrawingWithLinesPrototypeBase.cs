/*
 * Keeps line settings for a drawing prototype in plain properties rather than in JSON. The colour,
 * width, dash and opacity come from the constructor. As in the JSON-backed version, only the
 * OpacityPercent setter and the SetXIncludingLevels methods raise SettingsChanged.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Drawings;

public abstract class MainThreadDrawingWithLinesPrototypeBase(
  string symbolName,
  string instanceId,
  MagnetType magnetType,
  Argb argb,
  int lineWidth,
  int lineDash,
  int opacity)
  : MainThreadDrawingPrototypeBase(symbolName, instanceId, magnetType), IMainThreadDrawingWithLines
{
  public int LineDash { get; protected set; } = lineDash;

  public int LineWidth { get; protected set; } = lineWidth;

  public Core.Tools.System.Argb Argb { get; protected set; } = argb;

  private int _opacityPercent = opacity;

  /// <summary>
  /// Процент от 0 до 100.
  /// </summary>
  public int OpacityPercent
  {
    get => _opacityPercent;
    // This setter does not check the value against MinOpacity and MaxOpacity; only SetOpacitySafe
    // clamps, so 150 becomes 100 there.
    set
    {
      if (_opacityPercent == value)
      {
        return;
      }
      
      _opacityPercent = value;
      RaiseSettingsChanged();
    }
  }
  
  public void SetOpacitySafe(int opacityPercent) =>
    OpacityPercent = Math.Clamp(opacityPercent, MinOpacity, MaxOpacity);

  public virtual int MinOpacity => 5;

  public virtual int MaxOpacity => 100;

  /// <summary>
  /// The protected Argb, LineDash and LineWidth setters raise nothing, so outside callers change
  /// these values through these methods, which also raise SettingsChanged.
  /// </summary>
  public virtual void SetArgbIncludingLevels(Core.Tools.System.Argb argb)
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
}
