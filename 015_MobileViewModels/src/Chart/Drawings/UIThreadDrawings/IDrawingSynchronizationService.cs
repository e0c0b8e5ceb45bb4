namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

/// <summary>
/// Keeps a UI-thread drawing repository in step with the main-thread one while it lives.
/// </summary>
public interface IDrawingSynchronizationService : IDisposable
{
}
