using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork
{
    /// <summary>
    /// One level of a pitchfork: two rays parallel to the fork, offset from the median by
    /// Percentage of the handle on either side.
    /// </summary>
    public interface IObliqueLevelRenderingModel
    {
        double Percentage { get; }

        IRayShape PositiveRayShape { get; }

        IRayShape NegativeRayShape { get; }
    }
}
