/*
 * Keeps the fan levels the user set last. Reads fall back to the lazily resolved memento until
 * SetLevels is called, and SetLevels both caches the given arrays and copies their values into the
 * memento.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Mobile.Domain.Drawings.Levels;
using Mobile.Domain.Extensions;

namespace Mobile.Domain.Drawings.FibonacciFan.Levels;

[Export(InstanceKind.SingleGlobalInstance, typeof(ILastEditedFibonacciFanLevels))]
public class LastEditedFibonacciFanLevels : ILastEditedFibonacciFanLevels
{
    private readonly Lazy<FibonacciFanLevelCollectionMemento> _memento;

    private IDrawingLevel[]? _priceLevels;
    private IDrawingLevel[]? _timeLevels;

    public LastEditedFibonacciFanLevels(Lazy<FibonacciFanLevelCollectionMemento> memento)
    {
        _memento = memento;
    }

    public IDrawingLevel[] PriceLevels
    {
        // While nothing has been set, each read builds a new array of new DrawingLevelOld
        // wrappers, so two reads do not return the same objects.
        get => _priceLevels ?? _memento.Value.PriceLevels
            .Select(levelMemento => (IDrawingLevel)new DrawingLevelOld(levelMemento))
            .ToArray();
        private set => _priceLevels = value;
    }

    public IDrawingLevel[] TimeLevels
    {
        get => _timeLevels ?? _memento.Value.TimeLevels
            .Select(levelMemento => (IDrawingLevel)new DrawingLevelOld(levelMemento))
            .ToArray();
        private set => _timeLevels = value;
    }

    public void SetLevels(IDrawingLevel[] priceLevels, IDrawingLevel[] timeLevels)
    {
        // The caller's arrays are stored as they are, so later reads return those same level
        // objects.
        PriceLevels = priceLevels;
        TimeLevels = timeLevels;

        UpdateMementoes(_memento.Value.PriceLevels, priceLevels);
        UpdateMementoes(_memento.Value.TimeLevels, timeLevels);
    }

    private static void UpdateMementoes(IReadOnlyList<DrawingLevelMemento> mementoLevels, 
        IReadOnlyList<IDrawingLevel> updatedLevels)
    {
        // The loop runs to updatedLevels.Count, so mementoLevels must have at least that many
        // entries or the indexing throws; extra memento entries are left unchanged.
        for (var index = 0; index < updatedLevels.Count; index++)
        {
            var updatedLevel = mementoLevels[index];
            var levelMemento = updatedLevels[index];

            updatedLevel.IsDisplayed = levelMemento.IsDisplayed;
            updatedLevel.Percentage = levelMemento.Percentage;
            updatedLevel.LineDash = levelMemento.LineDash;
            updatedLevel.LineWidth = levelMemento.LineWidth;
            updatedLevel.Color = levelMemento.Argb.ToColorMemento();
        }
    }
}
