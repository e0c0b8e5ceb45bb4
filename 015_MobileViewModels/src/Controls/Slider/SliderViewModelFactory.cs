/*
 * Builds a new SliderViewModel on each call from the given value and bounds, and is registered in
 * the container as ISliderViewModelFactory.
 */
using Core.Container;

namespace Mobile.ViewModels.Controls.Slider
{
    [Export(typeof(ISliderViewModelFactory))]
    public class SliderViewModelFactory : ISliderViewModelFactory
    {
        public ISliderViewModel Create(decimal value, decimal minValue, decimal maxValue)
        {
            return new SliderViewModel(value, minValue, maxValue);
        }
    }
}
