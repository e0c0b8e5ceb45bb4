/*
 * Accelerometer wrapper over the MAUI sensor type: start and stop calls, with readings delivered
 * through ReadingChanged.
 */
using Microsoft.Maui.Devices.Sensors;
using System;

namespace Mobile.Infrastructure.TestInstrumentation
{
    public interface IXamarinEssentialsAcceleratorWrapper
    {
        void StartSafely();
        void StopSafely();
        event EventHandler<AccelerometerChangedEventArgs> ReadingChanged;
    }
}
