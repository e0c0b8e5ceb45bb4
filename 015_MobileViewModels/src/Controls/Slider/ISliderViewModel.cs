/*
 * Slider holding a settable value between read-only minimum and maximum bounds, with Reset and
 * disposal.
 */
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Controls.Slider
{
    public interface ISliderViewModel : IViewModel, IDisposable
    {
        decimal Value { get; set; }
        decimal MinValue { get; }
        decimal MaxValue { get; }
        void Reset();
    }
}
