using Mobile.Domain.Drawings;

namespace Mobile.ViewModels.Chart.Drawings;

public interface IRenderingModelInteractionStrategyProvider
{
    IRenderingModelInteractionStrategy GetStrategy(UIThreadDrawingType drawingType);
}
