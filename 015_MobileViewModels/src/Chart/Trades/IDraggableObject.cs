namespace Mobile.ViewModels.Chart.Trades;

/// <summary>
/// A line of the chart the user can drag: TouchDown starts the drag, Scroll moves it to a price,
/// TouchUp applies it and CancelScroll gives it up.
/// </summary>
public interface IDraggableObject
{
    void TouchDown();

    void Scroll(double price);

    void CancelScroll();

    void TouchUp();
}
