namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadHorizontalLine : IUIThreadDrawing
{
    double? Price { get; set; }
}
