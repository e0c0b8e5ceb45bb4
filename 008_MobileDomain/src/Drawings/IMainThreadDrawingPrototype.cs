namespace Mobile.Domain.Drawings;

/// <summary>
/// Marks a drawing that is still being placed and is not saved to the chart JSON yet.
/// </summary>
public interface IMainThreadDrawingPrototype : IMainThreadDrawing
{
}
