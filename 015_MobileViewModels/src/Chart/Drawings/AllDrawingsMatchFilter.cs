using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Drawings
{
  /// <summary>
  /// Basic filter that matches all drawings
  /// </summary>
  public sealed class AllDrawingsMatchFilter : IDrawingRenderingModelFilter
  {
    /// <summary>
    /// Stateless shared instance; the private constructor leaves Instance as the only one.
    /// </summary>
    public static readonly AllDrawingsMatchFilter Instance = new();
    private AllDrawingsMatchFilter() { }

    /// <summary>
    /// True for every drawing, including null.
    /// </summary>
    public bool Matches(IUIThreadDrawing uiThreadDrawing) => true;
  }
}
