namespace Mobile.Domain.Drawings.Levels;

/// <summary>
/// Last edited levels service
/// </summary>
public interface ILastEditedLevels
{
    /// <summary>
    /// Price levels
    /// </summary>
    IDrawingLevel[] Levels { get; }

    /// <summary>
    /// Set levels
    /// </summary>
    /// <param name="levels"></param>
    void SetLevels(IDrawingLevel[] levels);
}
