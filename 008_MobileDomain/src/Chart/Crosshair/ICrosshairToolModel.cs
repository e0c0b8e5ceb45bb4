/*
 * Groups two crosshair models, one named Prime and one named Measure.
 */
namespace Mobile.Domain.Chart.Crosshair
{
	public interface ICrosshairToolModel
	{
		ICrosshairModel Prime { get; }
		ICrosshairModel Measure { get; }
	}
}
