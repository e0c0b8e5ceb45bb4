namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface IRectangleMessageStrategy : IDrawingTypeMessageHandler
{
}
