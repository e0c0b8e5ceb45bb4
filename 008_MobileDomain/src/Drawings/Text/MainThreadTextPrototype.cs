/*
 * Holds text-drawing settings in plain auto-properties, with the DrawingType fixed as Text and the
 * same opacity bounds as MainThreadText. The constructor fills in a localized placeholder text and
 * the given size, colors and opacity percents. Setters do no range checks, keep no alpha and raise
 * no notifications.
 */
using Mobile.Domain.Chart;
using Mobile.Domain.Drawings.Magnet;
using Core.Tools.System;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.Drawings.Text;

public sealed class MainThreadTextPrototype : MainThreadDrawingPrototypeBase, IMainThreadText
{
    public MainThreadTextPrototype(string symbolName, string instanceId, MagnetType magnetType, Argb borderArgb,
        int borderOpacityPercent, Argb textArgb, int textOpacityPercent, Argb backgroundArgb, int backgroundOpacityPercent, int textSize)
        : base(symbolName, instanceId, magnetType)
    {
        Text = MobileStrings.TextAsSubject;
        TextSize = textSize;
        // Colors are stored as passed, alpha included. Unlike MainThreadText, nothing ties them to
        // the opacity percents.
        TextArgb = textArgb;
        BorderArgb = borderArgb;
        BackgroundArgb = backgroundArgb;
        TextColorOpacityPercent = textOpacityPercent;
        BackgroundColorOpacityPercent = backgroundOpacityPercent;
        BorderOpacityPercent = borderOpacityPercent;
    }

    /// <summary>
    /// The visibility flags, WidthInDp, HeightInDp, IsItalic and IsBold are not set by the
    /// constructor, so they start false or 0.
    /// </summary>
    public bool IsBorderVisible { get; set; }

    public bool IsBackgroundVisible { get; set; }


    public override DrawingType DrawingType => DrawingType.Text;

    public int BorderOpacityPercent { get; set; }

    public int MinBorderOpacity => 0;
    public int MaxBorderOpacity => 100;

    public int TextColorOpacityPercent { get; set; }

    public int MinTextOpacity => 0;

    public int MaxTextOpacity => 100;

    public int BackgroundColorOpacityPercent { get; set; }
    public int MinBackgroundOpacity => 0;
    public int MaxBackgroundOpacity => 60;
    /// <summary>
    /// Each prototype gets its own new Point, which cannot be replaced.
    /// </summary>
    public IPoint TopLeftPoint { get; } = new Point();
    public double WidthInDp { get; set; }
    public double HeightInDp { get; set; }
    public string Text { get; set; }
    public int TextSize { get; set; }
    public Argb TextArgb { get; set; }
    public Argb BorderArgb { get; set; }

    public Argb BackgroundArgb { get; set; }
    public bool IsItalic { get; set; }
    public bool IsBold { get; set; }
}
