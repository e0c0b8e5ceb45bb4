/*
 * Exported to the container as ILastEditedFibonacciTimezonesLevels; all of its behavior comes from
 * LastEditedLevelsBase, fed a lazily created timezones memento.
 */
using System;

using Core.Container;

using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.FibonacciTimezones.Levels;

[Export(typeof(ILastEditedFibonacciTimezonesLevels))]
public class LastEditedFibonacciTimezonesLevels(Lazy<FibonacciTimezonesLevelCollectionMemento> memento)
	: LastEditedLevelsBase<FibonacciTimezonesLevelCollectionMemento>(memento), ILastEditedFibonacciTimezonesLevels;
