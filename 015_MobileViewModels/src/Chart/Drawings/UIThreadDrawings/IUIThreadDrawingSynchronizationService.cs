namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadDrawingSynchronizationService
{
}
