/*
 * Registers the Fibonacci expansion last-edited levels with the container under its interface,
 * handing the Lazy-wrapped memento to the base unchanged.
 */
using System;
using Core.Container;
using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.FibonacciExpansion.Levels;

[Export(default(InstanceKind), new[] { typeof(ILastEditedFibonacciExpansionLevels) })]
public sealed class LastEditedFibonacciExpansionLevels
	: LastEditedLevelsBase<FibonacciExpansionLevelCollectionMemento>,
		ILastEditedFibonacciExpansionLevels
{
	public LastEditedFibonacciExpansionLevels(Lazy<FibonacciExpansionLevelCollectionMemento> memento)
		: base(memento) { }
}
