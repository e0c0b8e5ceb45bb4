/*
 * Holds one oblique pitchfork level: a percentage fixed at construction and a positive and a
 * negative ray. Both rays are built with the same ray-tap service, so taps on either side are
 * judged the same way.
 */
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork
{
    public sealed class ObliqueLevelRenderingModel : IObliqueLevelRenderingModel
    {
        public ObliqueLevelRenderingModel(double percentage, IIsRayTappedService isRayTappedService)
        {
            Percentage = percentage;
            PositiveRayShape = new RayShape(isRayTappedService);
            NegativeRayShape = new RayShape(isRayTappedService);
        }

        public double Percentage { get; }

        public IRayShape PositiveRayShape { get; }

        public IRayShape NegativeRayShape { get; }
    }
}
