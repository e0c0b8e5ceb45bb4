
namespace Mobile.Views.Drawings;

public interface IFibonacciTimezonesLevelRenderer
{
    void Render(IFibonacciTimezonesLevelRenderingModel level, in DrawingsRendererArgs drawingArgs);
    void FillBetweenLevels(IFibonacciTimezonesLevelRenderingModel level1, IFibonacciTimezonesLevelRenderingModel level2, int opacityPercent, in DrawingsRendererArgs drawingArgs);
    void Render(IFibonacciTimezonesLevelRenderingModel level, in DrawingsRendererArgs drawingArgs);
    void FillBetweenLevels(IFibonacciTimezonesLevelRenderingModel level1, IFibonacciTimezonesLevelRenderingModel level2, int opacityPercent, in DrawingsRendererArgs drawingArgs);
}
