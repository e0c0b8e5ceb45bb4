namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

public interface IUIThreadVerticalLine : IUIThreadDrawing
{
    DateTime? DateTime { get; set; }
}
