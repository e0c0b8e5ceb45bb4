/*
 * Main-thread model of a Fibonacci fan built from its JSON: two anchor points plus lists of price
 * and time levels. Every level is subscribed to OnLevelUpdated from construction on. Each bulk
 * style setter unsubscribes, writes all levels, resubscribes and then raises LevelsUpdated and
 * SettingsChanged once. Edits to a 0% level are copied to every 0% level in both lists, and
 * ShowPrices writes straight into the drawing parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.FibonacciFan;

public class MainThreadFibonacciFan : MainThreadDrawingWithLinesBase<FibonacciFanDrawingJson, FibonacciDrawingParametersJson>, IMainThreadFibonacciFan
{
    public MainThreadFibonacciFan(FibonacciFanDrawingJson drawingJson, string originalDrawingId) 
        : base(drawingJson, originalDrawingId)
    {
        StartPoint = new PointWithJson(drawingJson.Points.NotNull().PointA.NotNull());
        EndPoint = new PointWithJson(drawingJson.Points.NotNull().PointB.NotNull());
        // CreateLevels subscribes each new level, and the unsubscribe/subscribe pairs later rely
        // on that to keep one handler per level.
        PriceLevels = CreateLevels(drawingJson.PriceLevels.NotNull());
        TimeLevels = CreateLevels(drawingJson.TimeLevels.NotNull());
    }

    public override DrawingType DrawingType => DrawingType.FibonacciFan;

    public void Rotate(RotationDirection rotationDirection)
    {
        // The rotated values are copied into the existing point objects, since StartPoint and
        // EndPoint are get-only and keep their instances.
        var (newStartPoint, newEndPoint) = rotationDirection.Rotate(StartPoint, EndPoint);

        StartPoint.DateTime = newStartPoint.DateTime;
        StartPoint.Price = newStartPoint.Price;
        EndPoint.DateTime = newEndPoint.DateTime;
        EndPoint.Price = newEndPoint.Price;

        RaisePointsUpdatedFromMainThread();
    }

    public IPoint StartPoint { get; }

    public IPoint EndPoint { get; }

    public IDrawingLevel[] PriceLevels { get; }

    public IDrawingLevel[] TimeLevels { get; }

    public event Action<IMainThreadFibonacciFan>? LevelsUpdated;

    public bool ShowPrices
    {
        get => Parameters.DisplayPrices;
        set
        {
            // Setting the value it already has raises no SettingsChanged.
            if (Parameters.DisplayPrices == value)
            {
                return;
            }

            Parameters.DisplayPrices = value;
            RaiseSettingsChanged();
        }
    }

    public override void SetArgbIncludingLevels(Argb argb)
    {
        Argb = argb;

        // Detaching first keeps any LevelUpdated raised by the per-level writes away from
        // OnLevelUpdated, so the events below fire once rather than once per level.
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

    private DrawingLevel[] CreateLevels(IEnumerable<DrawingLevelJson> levelJsons)
    {
        var levels = levelJsons.Select(levelJson => new DrawingLevel(levelJson)).ToArray();
        levels.ForEach(level => level.LevelUpdated += OnLevelUpdated);

        return levels;
    }

    /// <summary>
    /// Runs for any single level edit: it syncs the 0% levels first, then raises LevelsUpdated
    /// before SettingsChanged.
    /// </summary>
    private void OnLevelUpdated(IDrawingLevel updatedLevel)
    {
        UpdateZeroLevelsIfNeeded(updatedLevel);

        RaiseLevelsUpdated();
        RaiseSettingsChanged();
    }

    private void UpdateZeroLevelsIfNeeded(IDrawingLevel updatedLevel)
    {
        // Only a level at exactly 0 percent triggers syncing. For example, editing the 0.618 level
        // returns here, while hiding the 0 price level also hides the 0 time level.
        if (updatedLevel.Percentage != 0)
        {
            return;
        }

        // Handlers are detached so the writes to the other 0% levels cannot call back into this
        // method.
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
                // The updated level itself also matches and just gets its own values back.
                // Percentage is not copied, since every matched level is already 0.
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
