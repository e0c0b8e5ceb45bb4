/*
 * Remembers the last-edited levels for one kind of drawing, backed by a lazily loaded memento of
 * level settings.
 */
using System;
using System.Linq;
using Mobile.Domain.Extensions;

namespace Mobile.Domain.Drawings.Levels;

public abstract class LastEditedLevelsBase<T> : ILastEditedLevels where T : ILevelCollectionMemento
{
    private readonly Lazy<T> _memento;
    private IDrawingLevel[]? _levels;

    protected LastEditedLevelsBase(Lazy<T> memento) => _memento = memento;

    public IDrawingLevel[] Levels {
        // Until SetLevels is called, each read builds a new array of new level objects from the
        // memento.
        get => _levels ?? _memento.Value.Levels
            .Select(levelMemento => (IDrawingLevel)new DrawingLevelOld(levelMemento))
            .ToArray();
        private set => _levels = value;
    }

    public void SetLevels(IDrawingLevel[] levels)
    {
        Levels = levels;
        // Copies each level's settings into the memento entry with the same index, so the memento
        // must hold at least as many levels as are passed in.
        for (var i = 0; i < levels.Length; i++)
        {
            var memento = _memento.Value.Levels[i];
            var level = levels[i];
            memento.IsDisplayed = level.IsDisplayed;
            memento.Percentage = level.Percentage;
            memento.LineDash = level.LineDash;
            memento.LineWidth = level.LineWidth;
            memento.Color = level.Argb.ToColorMemento();
        }
    }
}
