/*
 * Holds the picker state: scale position, area point, main colour and current colour. Two entry
 * points keep them consistent. SetPosition stores the positions and derives the colours forward,
 * and SetColor derives the positions backward from a colour. Only an actual change of the current
 * colour raises CurrentColorChanged; the other properties raise nothing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Core.Tools.Chart;
using Core.Tools.Extensions;
using Core.Tools.System;
using JetBrains.Annotations;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Area;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models;

public class ColorArea : IColorArea
{
    private readonly IColorAreaCalculator _colorAreaCalculator;
    
    #region fields

    private Argb _currentArgb;

    #endregion

    /// <summary>
    /// Creates the initial instance
    /// </summary>
    public ColorArea(IColorScale colorScale, IColorAreaCalculatorFactory colorAreaCalculatorFactory)
    {
        ColorScale = colorScale;
        _colorAreaCalculator = colorAreaCalculatorFactory.Create(colorScale);
        var colorScalePosition = 0.0;
        // Scale position 0 is the first range's start (red in the default scale), and X 1 with Y 0
        // makes the current colour equal the full main colour.
        var colorAreaPosition = new Point(x: 1.0, y: 0.0); 

        SetPosition(colorScalePosition, colorAreaPosition);
    }
    
    public IColorScale ColorScale { get; }
    
    public Argb CurrentArgb
    {
        get => _currentArgb;
        private set
        {
            // Equal values are ignored, so handlers run only when the colour actually changes.
            if (_currentArgb == value)
            {
                return;
            }

            _currentArgb = value;
            CurrentColorChanged.Raise();
        }
    }

    public Argb MainArgb { get; private set; }

    public Point ColorAreaPosition { get; private set; }
    
    public double ColorScalePosition { get; private set; }

    public void SetPosition(double colorScalePosition, in Point colorAreaPosition)
    {
        ColorScalePosition = colorScalePosition;
        // The positions are stored exactly as given, so readers get back what was set rather than
        // values recovered from the colour.
        ColorAreaPosition = colorAreaPosition;

        var colors = _colorAreaCalculator.CalculateColorsFromPosition(colorScalePosition, colorAreaPosition);

        MainArgb = colors.MainArgb;
        // The current colour is assigned last, so CurrentColorChanged handlers already see the new
        // main colour and positions.
        CurrentArgb = colors.CurrentArgb;
    }

    public void SetColor(in Argb argb)
    {
        var colorAndScalePosition = _colorAreaCalculator.CalculatePositionFromColor(argb);

        MainArgb = colorAndScalePosition.MainArgb;
        ColorScalePosition = colorAndScalePosition.ColorScalePosition;
        ColorAreaPosition = colorAndScalePosition.ColorAreaPosition;

        // The given colour is kept as is rather than rebuilt from the computed positions, so
        // rounding in the reverse calculation never alters it. It is assigned last, so
        // CurrentColorChanged handlers already see the new main colour and positions.
        CurrentArgb = argb;
    }

    [SuppressMessage("ReSharper", "UnusedMember.Local", Justification = "Implemented from IColorArea")]
    void IColorArea.SetPosition(double colorScalePosition, in Point colorAreaPosition)
    {
        SetPosition(colorScalePosition, colorAreaPosition);
    }

    [SuppressMessage("ReSharper", "UnusedMember.Local", Justification = "Implemented from IColorArea")]
    void IColorArea.SetColor(in Argb argb)
    {
        SetColor(argb);
    }

    public event Action? CurrentColorChanged;
}
