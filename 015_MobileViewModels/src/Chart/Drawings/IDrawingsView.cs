using Mobile.ViewModels.Base.MvcAbstractions;

namespace Mobile.ViewModels.Chart.Drawings;

/// <summary>
/// The platform view that draws a panel's drawings. The controller hands it the rendering models
/// in drawing order and calls Invalidate when they change; the view renders them on its next draw.
/// </summary>
public interface IDrawingsView : IView
{
    IReadOnlyList<IRenderingModel> RenderingModels { get; set; }

    void Invalidate();
}
