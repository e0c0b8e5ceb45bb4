using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

/// <summary>
/// Lets through the drawings of the chart's current symbol. The symbol is read on every call, so a
/// symbol switch applies as soon as RaiseChanged is called.
/// </summary>
public sealed class DrawingForUIThreadFilter : IDrawingForUIThreadFilter
{
    private readonly Func<string> _getSymbolName;

    public DrawingForUIThreadFilter(Func<string> getSymbolName)
    {
        _getSymbolName = getSymbolName;
    }

    public bool MatchesTheFilter(IMainThreadDrawing drawing) => drawing.SymbolName == _getSymbolName();

    public void RaiseChanged() => Changed?.Invoke();

    public event Action? Changed;
}
