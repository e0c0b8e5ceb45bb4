/*
 * Exposes this oscillator's output as a DataSeries whose reference callers can also set.
 */
using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    public interface VolumeOscillator
    {
        DataSeries Result { get; set; }
    }
}
