using Mobile.Domain.Drawings;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Drawings
{
  /// <summary>
  /// Lets through only vertical lines, the one kind of drawing that means the same on every panel
  /// (a moment in time), so indicator panels show those and nothing else.
  /// </summary>
  public sealed class OnlyVerticalLineFilter : IDrawingRenderingModelFilter
  {
    /// <summary>
    /// Stateless shared instance; the private constructor leaves Instance as the only one.
    /// </summary>
    public static readonly OnlyVerticalLineFilter Instance = new();
    private OnlyVerticalLineFilter() { }

    public bool Matches(IUIThreadDrawing uiThreadDrawing) => uiThreadDrawing?.DrawingType == UIThreadDrawingType.VerticalLine;
  }
}
