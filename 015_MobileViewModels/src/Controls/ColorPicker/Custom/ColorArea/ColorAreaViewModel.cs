/*
 * Exposes an IColorArea model to the view. The two positions are thread-safe two-way fields, and
 * the two colours are calculated fields that re-read the model when refreshed. When the view sets
 * a position, SetPosition is called on the model and both colours are refreshed. ResetCurrentColor
 * goes the other way: it pushes a colour into the model and copies back the positions derived from
 * it. One shared flag keeps each direction from setting off the other.
 */
using System.Collections.Generic;
using Core.Tools.Chart;
using Core.Tools.System;
using Core.Tools.Threading.SafeFields;
using JetBrains.Annotations;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.Area;
using Mobile.ViewModels.Settings.Alerts;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.ColorArea;

public class ColorAreaViewModel : ViewModel, IColorAreaViewModel
{
    #region fields

    private readonly IColorArea _colorArea;
    private readonly IThreadSafeField<Point> _colorAreaPosition;
    private readonly IThreadSafeField<double> _colorScalePosition;
    private readonly ICalculatedField<Argb> _currentColor;
    private readonly ICalculatedField<Argb> _mainColor;
    /// <summary>
    /// Set while either update path runs; while it is set, both ResetCurrentColor and the position
    /// callbacks return at once.
    /// </summary>
    private readonly Flag _updatingColorFlag = new();

    #endregion

    public ColorAreaViewModel(IColorArea colorArea)
    {
        _colorArea = colorArea;
        _mainColor = CalculatedFields.CreateCalculatedField(this, nameof(MainArgb), () => _colorArea.MainArgb);
        _currentColor = CalculatedFields.CreateCalculatedField(this, nameof(CurrentArgb), () => _colorArea.CurrentArgb);
        // Captured once here; the scale's range list is not read from the model again afterwards.
        ColorScale = _colorArea.ColorScale.ColorRanges;
        // Both positions start from the model's current values, and the callbacks passed here
        // handle any later change made through the setters.
        _colorAreaPosition = ThreadSafeFields.CreateMutable(this, _colorArea.ColorAreaPosition, OnColoAreaPositionChanged);
        _colorScalePosition = ThreadSafeFields.CreateMutable(this, _colorArea.ColorScalePosition, OnColorScalePositionChanged);
    }

    public Argb CurrentArgb => _currentColor.Value;

    public Argb MainArgb => _mainColor.Value;

    public IReadOnlyList<ColorRange> ColorScale { get; }

    public Point ColorAreaPosition
    {
        get => _colorAreaPosition.Get();
        set => _colorAreaPosition.Set(value);
    }

    public double ColorScalePosition
    {
        get => _colorScalePosition.Get();
        set => _colorScalePosition.Set(value);
    }

    public void ResetCurrentColor(in Argb currentArgb)
    {
        if (_updatingColorFlag.IsSet)
        {
            return;
        }

        // Any position callback that runs inside this block sees the flag and skips SetPosition,
        // so the model keeps the exact colour given rather than one rebuilt from the rounded
        // positions.
        using (_updatingColorFlag.Set())
        {
            _colorArea.SetColor(currentArgb);

            ColorAreaPosition = _colorArea.ColorAreaPosition;
            ColorScalePosition = _colorArea.ColorScalePosition;

            _mainColor.Refresh();
            _currentColor.Refresh();
        }
    }

    private void OnColorScalePositionChanged()
    {
        UpdateColorsFromPosition();
    }

    private void OnColoAreaPositionChanged()
    {
        UpdateColorsFromPosition();
    }

    private void UpdateColorsFromPosition()
    {
        if (_updatingColorFlag.IsSet)
        {
            return;
        }

        using (_updatingColorFlag.Set())
        {
            // Both positions are passed together, so moving one slider recomputes the colours
            // using the other slider's current value.
            _colorArea.SetPosition(ColorScalePosition, ColorAreaPosition);
            _currentColor.Refresh();
            _mainColor.Refresh();
        }
    }

    public override void Dispose()
    {
        _colorAreaPosition.Dispose();
        _colorScalePosition.Dispose();
        base.Dispose();
    }

    [UsedImplicitly]
    void IColorAreaViewModel.ResetCurrentColor(in Argb argb) => ResetCurrentColor(argb);
}
