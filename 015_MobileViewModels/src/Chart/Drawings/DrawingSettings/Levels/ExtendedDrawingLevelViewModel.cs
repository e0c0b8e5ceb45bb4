/*
 * One editable row for a single drawing level. Each of its five values is kept in a thread-safe
 * field. That field starts from the level's current value and is given a callback that writes new
 * values back into the level. Changes reported by the level's LevelUpdated event are copied back
 * in through the same property setters. Dispose first unsubscribes from the level and then
 * releases the fields and the toggle command.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.System;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Drawings.Levels;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;

[Export(InstanceKind.OwnedInstance, typeof(IExtendedDrawingLevelViewModel))]
public class ExtendedDrawingLevelViewModel : ViewModel, IExtendedDrawingLevelViewModel
{
    private readonly IThreadSafeField<Argb> _color;
    private readonly IDrawingLevel _drawingLevel;
    private readonly IThreadSafeField<bool> _isDisplayed;
    private readonly IThreadSafeField<int> _lineDash;
    private readonly IThreadSafeField<int> _lineWidth;
    private readonly IThreadSafeField<double> _percentage;

    public ExtendedDrawingLevelViewModel(IDrawingLevel drawingLevel, IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _drawingLevel = drawingLevel;
        // The lambda is the write-back path, so setting IsDisplayed on this row changes the shared
        // level object.
        _isDisplayed = ThreadSafeFields.CreateMutable(
            this,
            drawingLevel.IsDisplayed,
            value => drawingLevel.IsDisplayed = value);

        _percentage = ThreadSafeFields.CreateMutable(
            this,
            drawingLevel.Percentage,
            value => drawingLevel.Percentage = value);

        _lineDash = ThreadSafeFields.CreateMutable(
            this,
            drawingLevel.LineDash,
            value => drawingLevel.LineDash = value);

        _lineWidth = ThreadSafeFields.CreateMutable(
            this,
            drawingLevel.LineWidth,
            value => drawingLevel.LineWidth = value);

        _color = ThreadSafeFields.CreateMutable(
            this,
            drawingLevel.Argb,
            value => drawingLevel.Argb = value);

        // The command flips the value through the property, so the toggle goes through the same
        // field and write-back as a direct set.
        ToggleIsDisplayed = mobileRelayCommandFactory.Create(() => IsDisplayed = !IsDisplayed);
        _drawingLevel.LevelUpdated += OnLevelUpdated;
    }

    public bool IsDisplayed
    {
        get => _isDisplayed.Get();
        set => _isDisplayed.Set(value);
    }

    public IMobileCommand ToggleIsDisplayed { get; }

    public double Percentage
    {
        get => _percentage.Get();
        // Negative input is stored as 0. For example, setting -5 stores 0; 12.5 is stored
        // unchanged.
        set => _percentage.Set(value < 0d ? 0d : value);
    }

    public int LineDash
    {
        get => _lineDash.Get();
        set => _lineDash.Set(value);
    }

    /// <summary>
    /// The setter does not clamp to this range; only Percentage is clamped.
    /// </summary>
    public int MinLineDash => 0;

    public int MaxLineDash => 5;

    public int LineDashStepSize => 1;

    public int LineWidth
    {
        get => _lineWidth.Get();
        set => _lineWidth.Set(value);
    }

    public int MinLineWidth => 1;

    public int MaxLineWidth => 5;

    public int LineWidthStepSize => 1;

    public Argb Argb
    {
        get => _color.Get();
        set => _color.Set(value);
    }

    /// <summary>
    /// Each value is assigned through its setter, so a negative percentage coming from the level
    /// still arrives here as 0.
    /// </summary>
    private void OnLevelUpdated(IDrawingLevel updatedLevel)
    {
        IsDisplayed = updatedLevel.IsDisplayed;
        Percentage = updatedLevel.Percentage;
        LineDash = updatedLevel.LineDash;
        LineWidth = updatedLevel.LineWidth;
        Argb = updatedLevel.Argb;
    }

    public override void Dispose()
    {
        // Unsubscribing comes before the fields are disposed, so a late LevelUpdated does not
        // write into disposed fields.
        _drawingLevel.LevelUpdated -= OnLevelUpdated;

        _isDisplayed.Dispose();
        _percentage.Dispose();
        _lineDash.Dispose();
        _lineWidth.Dispose();
        _color.Dispose();

        ToggleIsDisplayed.Dispose();

        base.Dispose();
    }
}
