/*
 * Registers the Fibonacci arc last-edited levels with the container under its interface. The
 * memento arrives wrapped in Lazy and is handed to the base unchanged.
 */
using System;
using Core.Container;
using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.FibonacciArc.Levels;

[Export(default(InstanceKind), new[] { typeof(ILastEditedFibonacciArcLevels) })]
public class LastEditedFibonacciArcLevels : LastEditedLevelsBase<FibonacciArcLevelCollectionMemento>, ILastEditedFibonacciArcLevels
{
	public LastEditedFibonacciArcLevels(Lazy<FibonacciArcLevelCollectionMemento> memento)
		: base(memento) { }
}
