/*
 * Exposes a text drawing's settings as typed properties over the base class's Parameters JSON
 * object. Edits are written straight into Parameters, and RaiseSettingsChanged fires only when the
 * stored value changes. Colors are stored as Argb values that include alpha. Opacity percents live
 * in separate fields that the constructor seeds from those alphas, and the percent setters write
 * back into the alphas. The color setters keep the current alpha, so color and opacity are edited
 * independently.
 */
using System;
using System.Collections.Generic;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Drawings.Text;

public sealed class MainThreadText : MainThreadDrawingBase<TextDrawingJson, TextDrawingParametersJson>, IMainThreadText
{
    private int _backgroundColorOpacityPercent;
    private int _borderOpacityPercent;
    private int _textColorOpacityPercent;

    public MainThreadText(TextDrawingJson drawingJson, string originalDrawingId)
        : base(drawingJson, originalDrawingId)
    {
        TopLeftPoint = new PointWithJson(drawingJson.Point.NotNull());
        // Alpha becomes a truncated percent, and a missing color gives 0. For example, A=107 gives
        // 10700/255 = 41.
        _textColorOpacityPercent = (int)((Parameters.TextColor?.A ?? 0) * 100 / 255);
        _borderOpacityPercent = (int)((Parameters.LineColor?.A ?? 0) * 100 / 255);
        _backgroundColorOpacityPercent = (int)((Parameters.BackgroundColor?.A ?? 0) * 100 / 255);
    }

    public Argb TextArgb
    {
        // A missing color reads as an Argb with all four components 255.
        get => Parameters.TextColor ?? Argb.From(255, 255, 255, 255);
        set
        {
            // The incoming alpha is discarded in favour of the current one, and only
            // TextColorOpacityPercent changes alpha. With no stored color, this alpha is 255 from
            // the fallback.
            var argb = value.WithAlpha(TextArgb.A);
            if (Parameters.TextColor == argb) return;
            Parameters.TextColor = argb;
            RaiseSettingsChanged();
        }
    }

    public Argb BorderArgb
    {
        get => Parameters.LineColor ?? Argb.From(255, 255, 255, 255);
        set
        {
            var argb = value.WithAlpha(BorderArgb.A);
            if (Parameters.LineColor == argb) return;
            Parameters.LineColor = argb;
            RaiseSettingsChanged();
        }
    }

    public Argb BackgroundArgb
    {
        get => Parameters.BackgroundColor ?? Argb.From(255, 255, 255, 255);
        set
        {
            var argb = value.WithAlpha(BackgroundArgb.A);
            if (Parameters.BackgroundColor == argb) return;
            Parameters.BackgroundColor = argb;
            RaiseSettingsChanged();
        }
    }

    public int BorderOpacityPercent
    {
        // This reads 0 while LineColor is absent, whatever the field holds.
        get => Parameters.LineColor != null ? _borderOpacityPercent : 0;
        set
        {
            // The check compares against the field, not the getter, so it can return early even
            // when LineColor is null.
            if (_borderOpacityPercent == value) return;
            if (value < MinBorderOpacity || value > MaxBorderOpacity)
                throw new InvalidOperationException("Invalid border opacity percent");
            // The percent is scaled to a byte: 42 gives 42*255/100 = 107. The constructor maps 107
            // back to 41, so a reloaded percent can drop by one.
            var alpha = (byte)(value * 255 / 100);
            // When the alpha already matches, the field is left unchanged and nothing is raised.
            if (Parameters.LineColor?.A == alpha) return;
            _borderOpacityPercent = value;
            // If LineColor was null, this creates it from the white fallback with the new alpha.
            Parameters.LineColor = BorderArgb.WithAlpha(alpha);
            RaiseSettingsChanged();
        }
    }

    public int MinBorderOpacity => 0;

    public int MaxBorderOpacity => 100;

    public int TextColorOpacityPercent
    {
        get => Parameters.TextColor != null ? _textColorOpacityPercent : 0;
        set
        {
            if (_textColorOpacityPercent == value) return;
            // Values outside 0 to 100 throw rather than clamp.
            if (value < MinTextOpacity || value > MaxTextOpacity)
                throw new InvalidOperationException("Invalid text border opacity percent");
            var alpha = (byte)(value * 255 / 100);
            if (Parameters.TextColor?.A == alpha) return;
            _textColorOpacityPercent = value;
            Parameters.TextColor = TextArgb.WithAlpha(alpha);
            RaiseSettingsChanged();
        }
    }

    public int MinTextOpacity => 0;
    public int MaxTextOpacity => 100;

    /// <summary>
    /// This follows the same pattern as the border opacity, but with a cap of 60.
    /// </summary>
    public int BackgroundColorOpacityPercent
    {
        get => Parameters.BackgroundColor != null ? _backgroundColorOpacityPercent : 0;
        set
        {
            if (_backgroundColorOpacityPercent == value) return;
            if (value < MinBackgroundOpacity || value > MaxBackgroundOpacity)
                throw new InvalidOperationException("Invalid text background color opacity percent");
            var alpha = (byte)(value * 255 / 100);
            if (Parameters.BackgroundColor?.A == alpha) return;
            _backgroundColorOpacityPercent = value;
            Parameters.BackgroundColor = BackgroundArgb.WithAlpha(alpha);
            RaiseSettingsChanged();
        }
    }

    public int MinBackgroundOpacity => 0;
    public int MaxBackgroundOpacity => 60;

    public IPoint TopLeftPoint { get; }

    public double WidthInDp
    {
        // A missing width reads as 0. The setter compares after converting to decimal, so an equal
        // value raises nothing.
        get => Parameters.Width.ToNullableDouble() ?? 0;
        set
        {
            var v = value.ToDecimal();
            if (Parameters.Width == v) return;
            Parameters.Width = v;
            RaiseSettingsChanged();
        }
    }

    public double HeightInDp
    {
        get => Parameters.Height.ToNullableDouble() ?? 0;
        set
        {
            var v = value.ToDecimal();
            if (Parameters.Height == v) return;
            Parameters.Height = v;
            RaiseSettingsChanged();
        }
    }

    public string Text
    {
        // Null text reads as empty, but setting "" over a stored null still writes and raises,
        // because null != "".
        get => Parameters.Text ?? string.Empty;
        set
        {
            if (Parameters.Text == value) return;
            Parameters.Text = value;
            RaiseSettingsChanged();
        }
    }

    public int TextSize
    {
        get => Parameters.FontSize;
        set
        {
            if (Parameters.FontSize == value) return;
            Parameters.FontSize = value;
            RaiseSettingsChanged();
        }
    }

    public bool IsItalic
    {
        get => Parameters.Italic;
        set
        {
            if (Parameters.Italic == value) return;
            Parameters.Italic = value;
            RaiseSettingsChanged();
        }
    }

    public bool IsBold
    {
        get => Parameters.Bold;
        set
        {
            if (Parameters.Bold == value) return;
            Parameters.Bold = value;
            RaiseSettingsChanged();
        }
    }


    /// <summary>
    /// The getter returns the default MagnetType when Magnet is unset. Unlike the other setters,
    /// this one has no equality check, so every assignment raises.
    /// </summary>
    public override MagnetType MagnetType
    {
        get => Parameters.Magnet.GetValueOrDefault();
        set
        {
            Parameters.Magnet = value;
            RaiseSettingsChanged();
        }
    }
}
