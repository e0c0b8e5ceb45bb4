using System;

namespace Mobile.ViewModels.Chart.Panels.Indicators.Ichimoku
{
    /// <summary>
    /// The part of an Ichimoku cloud where TopLine is above LowLine; it is filled with TopLine's
    /// colour.
    /// </summary>
    public interface IIchimokuCloudsHalfViewModel : IDisposable
    {
        IIndicatorLineViewModel TopLine { get; }

        IIndicatorLineViewModel LowLine { get; }

        /// <summary>
        /// True at a bar index where both lines have values and TopLine is above LowLine.
        /// </summary>
        bool IsFilledAt(int index);
    }
}
