/*
 * A view that exposes chart-geometry bounds and an event raised when they change.
 */
using System;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.ViewModels.Base.MvcAbstractions;

public interface IViewWithBounds
{
    Bounds Bounds { get; }
    event Action BoundsChanged;
}
