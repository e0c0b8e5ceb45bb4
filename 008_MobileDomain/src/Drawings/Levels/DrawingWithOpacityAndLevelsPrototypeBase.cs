/*
 * Base for drawing prototypes that have levels. It holds the level array, relays any single
 * level's update as LevelsUpdated plus a settings change, and can apply a color, dash or width to
 * the drawing and all of its levels in one step. The level handlers are attached at construction
 * and stay attached, except for a short detachment during each bulk change.
 */
using System;
using Mobile.Domain.Chart;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Drawings.Levels;

public abstract class DrawingWithOpacityAndLevelsPrototypeBase : MainThreadDrawingWithLinesPrototypeBase, IDrawingWithLevels
{
    /// <summary>
    /// Opacity is taken before lineWidth here, but the base receives it after lineDash.
    /// </summary>
    protected DrawingWithOpacityAndLevelsPrototypeBase(string symbolName, string instanceId, MagnetType magnetType, Argb argb,
        int opacity, int lineWidth, int lineDash, IDrawingLevel[] levels)
        : base(symbolName, instanceId, magnetType, argb, lineWidth, lineDash, opacity)
    {
        Levels = levels;
        SubscribeToAllLevels();
    }

    public IDrawingLevel[] Levels { get; }
    public event Action<IDrawingWithLevels>? LevelsUpdated;

    public override void SetArgbIncludingLevels(Argb argb)
    {
        Argb = argb;
        // Detaching first stops updates caused by this loop from each raising LevelsUpdated and a
        // settings change. One notification of each is raised after the handlers are reattached.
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
    /// The argument is ignored: an edit to any single level is reported as a change to the whole
    /// drawing.
    /// </summary>
    private void OnLevelUpdated(IDrawingLevel obj)
    {
        LevelsUpdated.Raise(this);
        RaiseSettingsChanged();
    }
}
