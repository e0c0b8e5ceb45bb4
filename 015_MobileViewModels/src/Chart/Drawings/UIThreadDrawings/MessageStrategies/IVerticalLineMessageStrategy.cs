namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.MessageStrategies;

public interface IVerticalLineMessageStrategy : IDrawingTypeMessageHandler
{
}
