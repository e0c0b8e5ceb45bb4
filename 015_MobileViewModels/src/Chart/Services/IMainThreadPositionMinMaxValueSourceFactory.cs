/*
 * Creates a position min-max value source for an optional position id and a scale-to-fit flag.
 */
using Core.Container;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Services;

public interface IMainThreadPositionMinMaxValueSourceFactory
{
    IMainThreadPositionMinMaxValueSource Create(long? positionId, bool scaleToFitPosition);
}
