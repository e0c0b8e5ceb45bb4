/*
 * Maps a drawing with levels to the store that remembers the last levels edited for its kind. Each
 * Fibonacci kind and each pitchfork variant has its own store, injected through the constructor.
 * The levels observer asks for a store each time a drawing's levels change, then writes the
 * drawing's levels into it.
 */
using System;
using Core.Container;
using Mobile.Domain.Drawings.FibonacciArc;
using Mobile.Domain.Drawings.FibonacciArc.Levels;
using Mobile.Domain.Drawings.FibonacciExpansion;
using Mobile.Domain.Drawings.FibonacciExpansion.Levels;
using Mobile.Domain.Drawings.FibonacciRetracement;
using Mobile.Domain.Drawings.FibonacciRetracement.Levels;
using Mobile.Domain.Drawings.FibonacciTimezones;
using Mobile.Domain.Drawings.FibonacciTimezones.Levels;
using Mobile.Domain.Drawings.Pitchfork;
using Mobile.Domain.Drawings.Pitchfork.Levels;

namespace Mobile.Domain.Drawings.Levels;

[Export(InstanceKind.Dependency, typeof(ILastEditedLevelsProvider))]
public class LastEditedLevelsProvider : ILastEditedLevelsProvider
{
    private readonly ILastEditedFibonacciArcLevels _lastEditedFibonacciArcLevels;
    private readonly ILastEditedFibonacciExpansionLevels _lastEditedFibonacciExpansionLevels;
    private readonly ILastEditedFibonacciLevels _lastEditedFibonacciLevels;
    private readonly ILastEditedFibonacciTimezonesLevels _lastEditedFibonacciTimezonesLevels;
    private readonly ILastEditedPitchforkAndrewsLevels _lastEditedPitchforkAndrewsLevels;
    private readonly ILastEditedPitchforkModifiedSchiffLevels _lastEditedPitchforkModifiedSchiffLevels;
    private readonly ILastEditedPitchforkSchiffLevels _lastEditedPitchforkSchiffLevels;

    public LastEditedLevelsProvider(ILastEditedFibonacciLevels lastEditedFibonacciLevels,
        ILastEditedPitchforkSchiffLevels lastEditedPitchforkSchiffLevels,
        ILastEditedPitchforkAndrewsLevels lastEditedPitchforkAndrewsLevels,
        ILastEditedPitchforkModifiedSchiffLevels lastEditedPitchforkModifiedSchiffLevels,
        ILastEditedFibonacciExpansionLevels lastEditedFibonacciExpansionLevels,
        ILastEditedFibonacciArcLevels lastEditedFibonacciArcLevels,
        ILastEditedFibonacciTimezonesLevels lastEditedFibonacciTimezonesLevels)
    {
        _lastEditedFibonacciLevels = lastEditedFibonacciLevels;
        _lastEditedPitchforkSchiffLevels = lastEditedPitchforkSchiffLevels;
        _lastEditedPitchforkAndrewsLevels = lastEditedPitchforkAndrewsLevels;
        _lastEditedPitchforkModifiedSchiffLevels = lastEditedPitchforkModifiedSchiffLevels;
        _lastEditedFibonacciArcLevels = lastEditedFibonacciArcLevels;
        _lastEditedFibonacciExpansionLevels = lastEditedFibonacciExpansionLevels;
        _lastEditedFibonacciTimezonesLevels = lastEditedFibonacciTimezonesLevels;
    }

    public ILastEditedLevels GetLevels(IDrawingWithLevels drawingWithLevels)
    {
        // Arms are tried in order and the first match wins. Pitchforks are told apart by their
        // PitchforkType value: a pitchfork with PitchforkType Andrews fails the Schiff arm's
        // property test and matches the next arm. A pitchfork of any other type falls through to
        // the throwing arm, and so does any drawing kind not listed. The exception is not caught
        // here, so it goes back to the caller, such as the observer's level change handler.
        return drawingWithLevels switch {
            IMainThreadFibonacciRetracement => _lastEditedFibonacciLevels,
            IMainThreadFibonacciExpansion => _lastEditedFibonacciExpansionLevels,
            IMainThreadPitchfork { PitchforkType: PitchforkType.Schiff } => _lastEditedPitchforkSchiffLevels,
            IMainThreadPitchfork { PitchforkType: PitchforkType.Andrews } => _lastEditedPitchforkAndrewsLevels,
            IMainThreadPitchfork { PitchforkType: PitchforkType.ModifiedSchiff } => _lastEditedPitchforkModifiedSchiffLevels,
            IMainThreadFibonacciArc => _lastEditedFibonacciArcLevels,
            IMainThreadFibonacciTimezones => _lastEditedFibonacciTimezonesLevels,
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
