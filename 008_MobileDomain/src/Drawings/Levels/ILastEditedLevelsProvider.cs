/*
 * Returns the last edited levels store for a given drawing with levels.
 */
namespace Mobile.Domain.Drawings.Levels;

public interface ILastEditedLevelsProvider
{
    ILastEditedLevels GetLevels(IDrawingWithLevels drawingWithLevels);
}
