/*
 * Fibonacci fan used before a real drawing exists, built from style values and level arrays passed
 * in by the caller. Every level is subscribed to OnLevelUpdated. Bulk style setters detach, write
 * all levels and reattach before raising their events once, and edits to a 0% level are copied to
 * all 0% levels. The points start as new Point objects, and ShowPrices is a plain property.
 */
using System;
using System.Collections.Generic;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.FibonacciFan;

public sealed class MainThreadFibonacciFanPrototype : MainThreadDrawingWithLinesPrototypeBase, IMainThreadFibonacciFan
{
    public MainThreadFibonacciFanPrototype(string symbolName, string instanceId, MagnetType magnetType,
        Argb argb, int lineWidth, int lineDash, int opacity, IDrawingLevel[] priceLevels, IDrawingLevel[] timeLevels)
        : base(symbolName, instanceId, magnetType, argb, lineWidth, lineDash, opacity)
    {
        StartPoint = new Point();
        EndPoint = new Point();

        // Opacity is also kept as OpacityPercent, in addition to being passed to the base
        // constructor.
        OpacityPercent = opacity;
        // The given arrays are used as they are, so the prototype edits, and listens to, the
        // caller's level objects.
        PriceLevels = priceLevels;
        TimeLevels = timeLevels;

        // Without this initial subscription, level edits would not reach OnLevelUpdated, and the
        // later unsubscribe/subscribe pairs assume one handler per level.
        SubscribeToAllLevels();
    }

    public override DrawingType DrawingType => DrawingType.FibonacciFan;

    public IPoint StartPoint { get; }

    public IPoint EndPoint { get; }

    public IDrawingLevel[] PriceLevels { get; }

    public IDrawingLevel[] TimeLevels { get; }

    public event Action<IMainThreadFibonacciFan>? LevelsUpdated;

    /// <summary>
    /// Unlike the level setters, changing this raises no event.
    /// </summary>
    public bool ShowPrices { get; set; }

    public override void SetArgbIncludingLevels(Argb argb)
    {
        Argb = argb;
        
        // Detaching keeps any LevelUpdated raised by each per-level write from reaching
        // OnLevelUpdated, so LevelsUpdated and SettingsChanged fire only once below.
        UnsubscribeFromAllLevels();

        foreach (var level in PriceLevels)
        {
            level.Argb = argb;
        }
        foreach (var level in TimeLevels)
        {
            level.Argb = argb;
        }

        SubscribeToAllLevels();

        RaiseLevelsUpdated();
        RaiseSettingsChanged();
    }

    public override void SetLineDashIncludingLevels(int lineDash)
    {
        LineDash = lineDash;

        UnsubscribeFromAllLevels();

        foreach (var level in PriceLevels)
        {
            level.LineDash = lineDash;
        }
        foreach (var level in TimeLevels)
        {
            level.LineDash = lineDash;
        }

        SubscribeToAllLevels();

        RaiseLevelsUpdated();
        RaiseSettingsChanged();
    }

    public override void SetLineWidthIncludingLevels(int lineWidth)
    {
        LineWidth = lineWidth;

        UnsubscribeFromAllLevels();

        foreach (var level in PriceLevels)
        {
            level.LineWidth = lineWidth;
        }
        foreach (var level in TimeLevels)
        {
            level.LineWidth = lineWidth;
        }

        SubscribeToAllLevels();

        RaiseLevelsUpdated();
        RaiseSettingsChanged();
    }

    public void Rotate(RotationDirection rotationDirection)
    {
        
    }

    private void SubscribeToAllLevels()
    {
        PriceLevels.ForEach(level => level.LevelUpdated += OnLevelUpdated);
        TimeLevels.ForEach(level => level.LevelUpdated += OnLevelUpdated);
    }

    private void UnsubscribeFromAllLevels()
    {
        PriceLevels.ForEach(level => level.LevelUpdated -= OnLevelUpdated);
        TimeLevels.ForEach(level => level.LevelUpdated -= OnLevelUpdated);
    }

    private void OnLevelUpdated(IDrawingLevel updatedLevel)
    {
        UpdateZeroLevelsIfNeeded(updatedLevel);

        // Here SettingsChanged is raised before LevelsUpdated, after the 0% levels have been
        // synced.
        RaiseSettingsChanged();
        RaiseLevelsUpdated();
    }

    private void UpdateZeroLevelsIfNeeded(IDrawingLevel updatedLevel)
    {
        // Only exactly 0 percent triggers syncing; for example, hiding the 0 time level also hides
        // the 0 price level.
        if (updatedLevel.Percentage != 0)
        {
            return;
        }

        // Detached so the writes below cannot call back into this handler.
        UnsubscribeFromAllLevels();

        UpdateZeroLevels(PriceLevels, updatedLevel);
        UpdateZeroLevels(TimeLevels, updatedLevel);

        SubscribeToAllLevels();
    }

    private static void UpdateZeroLevels(IEnumerable<IDrawingLevel> levels, IDrawingLevel updatedLevel)
    {
        foreach (var level in levels)
        {
            if (level.Percentage == 0)
            {
                level.IsDisplayed = updatedLevel.IsDisplayed;
                level.Argb = updatedLevel.Argb;
                level.LineDash = updatedLevel.LineDash;
                level.LineWidth = updatedLevel.LineWidth;
            }
        }
    }

    private void RaiseLevelsUpdated()
    {
        LevelsUpdated.Raise(this);
    }
}
