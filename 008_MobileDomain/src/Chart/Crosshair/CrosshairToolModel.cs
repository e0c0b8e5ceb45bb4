/*
 * Bundles two independent crosshair models, Prime and Measure, both created once in the
 * constructor.
 */
namespace Mobile.Domain.Chart.Crosshair;

public class CrosshairToolModel : ICrosshairToolModel
{
    public CrosshairToolModel()
    {
        Prime = new CrosshairModel();
        Measure = new CrosshairModel();
    }

    public ICrosshairModel Prime { get; }

    public ICrosshairModel Measure { get; }
}
