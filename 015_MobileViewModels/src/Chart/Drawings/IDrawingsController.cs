namespace Mobile.ViewModels.Chart.Drawings
{
  /// <summary>
  /// The platform controller that shows and edits the drawings of one chart panel. It identifies
  /// the sender of a drawing change, so the panel that moved a drawing can skip its own
  /// notification. Disposing it detaches it from the panel, its view and the drawings.
  /// </summary>
  public interface IDrawingsController : IDisposable
  {
  }
}
