/*
 * Declares a settable Result series, so the series reference can be read or reassigned.
 */
using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    public interface VolumeROC
    {
        DataSeries Result { get; set; }
    }
}
