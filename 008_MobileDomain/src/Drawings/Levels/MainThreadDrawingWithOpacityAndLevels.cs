/*
 * Base for chart drawings that carry a list of levels in their JSON model. At construction, each
 * level JSON is wrapped in a DrawingLevel, and updates from those wrappers are relayed as
 * LevelsUpdated plus a settings change. Color, dash and width can also be applied to the drawing
 * and all of its levels in one step.
 */
using System;
using System.Linq;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.JsonObjects;
using Core.Tools.Extensions;
using Core.Tools.System;

namespace Mobile.Domain.Drawings.Levels;

public abstract class
    MainThreadDrawingWithOpacityAndLevels<TJson, TParametersJson, TPointsJson> : MainThreadDrawingWithLinesBase<TJson,
    TParametersJson>, IDrawingWithLevels where TJson : MultiplePointsDrawingWithLevelsJson
    <TParametersJson, TPointsJson> where TParametersJson : CommonLineDrawingParametersJson
{
    protected MainThreadDrawingWithOpacityAndLevels(TJson drawingJson, string? originalDrawingId) :
        base(drawingJson, originalDrawingId)
    {
        // The array is built once, so levels later added to the JSON list are not reflected in it.
        Levels = drawingJson.Levels.NotNull().Select(levelJson => new DrawingLevel(levelJson)).ToArray();
        SubscribeToAllLevels();
    }

    public IDrawingLevel[] Levels { get; }
    public event Action<IDrawingWithLevels>? LevelsUpdated;

    public override void SetArgbIncludingLevels(Argb argb)
    {
        Argb = argb;
        // Handlers are detached while the loop runs, so updates raised by the levels being changed
        // are not relayed one by one. A single LevelsUpdated and one settings change follow once
        // the handlers are reattached.
        UnsubscribeFromAllLevels();
        foreach (var level in Levels)
        {
            level.Argb = argb;
        }
        SubscribeToAllLevels();
        LevelsUpdated.Raise(this);
        RaiseSettingsChanged();
    }

    public override void SetLineDashIncludingLevels(int lineDash)
    {
        LineDash = lineDash;
        UnsubscribeFromAllLevels();
        foreach (var level in Levels)
        {
            level.LineDash = lineDash;
        }
        SubscribeToAllLevels();
        LevelsUpdated.Raise(this);
        RaiseSettingsChanged();
    }

    public override void SetLineWidthIncludingLevels(int lineWidth)
    {
        LineWidth = lineWidth;
        UnsubscribeFromAllLevels();
        foreach (var level in Levels)
        {
            level.LineWidth = lineWidth;
        }
        SubscribeToAllLevels();
        LevelsUpdated.Raise(this);
        RaiseSettingsChanged();
    }

    private void SubscribeToAllLevels()
    {
        Levels.ForEach(level => { level.LevelUpdated += OnLevelUpdated; });
    }

    private void UnsubscribeFromAllLevels()
    {
        Levels.ForEach(level => { level.LevelUpdated -= OnLevelUpdated; });
    }

    /// <summary>
    /// The argument is ignored: a change to any level is reported for the whole drawing.
    /// </summary>
    private void OnLevelUpdated(IDrawingLevel obj)
    {
        LevelsUpdated.Raise(this);
        RaiseSettingsChanged();
    }
}
