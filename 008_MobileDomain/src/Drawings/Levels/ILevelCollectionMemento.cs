/*
 * Holds a drawing's levels as a settable array of level mementos.
 */
namespace Mobile.Domain.Drawings.Levels;

public interface ILevelCollectionMemento
{
    DrawingLevelMemento[] Levels { get; set; }
}
