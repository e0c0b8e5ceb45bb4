/*
 * Binds the last-edited retracement levels to their interface and leaves all behaviour to
 * LastEditedLevelsBase, which works over a lazily resolved memento.
 */
using System;
using Core.Container;
using Mobile.Domain.Drawings.Levels;

namespace Mobile.Domain.Drawings.FibonacciRetracement.Levels;

[Export(InstanceKind.SingleGlobalInstance, (typeof(ILastEditedFibonacciLevels)))]
public class LastEditedFibonacciLevels : LastEditedLevelsBase<FibonacciLevelCollectionMemento>, ILastEditedFibonacciLevels
{
    public LastEditedFibonacciLevels(Lazy<FibonacciLevelCollectionMemento> memento) : base(memento)
    {
    }
}
