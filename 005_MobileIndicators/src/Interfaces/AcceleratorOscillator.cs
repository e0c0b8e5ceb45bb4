using Mobile.Indicators.Internals;

namespace Mobile.Indicators.Interfaces
{
    /// <summary>
    /// Awesome oscillator minus its 5 bar simple average.
    /// </summary>
    public interface AcceleratorOscillator
    {
        DataSeries Result { get; }
    }
}
