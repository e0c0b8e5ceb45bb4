/*
 * Exposes a nullable device orientation and two change events, one for the UI thread and one for
 * the main thread.
 */
using System;

namespace Mobile.ViewModels.Services.DeviceOrientation;

public enum DeviceOrientation
{
    Landscape,
    Portrait
}

public interface IDeviceOrientationProvider
{
    DeviceOrientation? Orientation { get; }

    event Action<DeviceOrientation> OrientationChangedInUIThread;
    event Action<DeviceOrientation> OrientationChangedInMainThread;
}
