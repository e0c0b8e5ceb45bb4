/*
 * Exposes the chart's default magnet type, read-only, for drawings.
 */
namespace Mobile.Domain.Drawings.Magnet;

public interface IChartDefaultMagnetTypeProvider
{
    MagnetType MagnetType { get; }
}
