/*
 * Creates a slider view model from an initial value and its minimum and maximum.
 */
namespace Mobile.ViewModels.Controls.Slider
{
    public interface ISliderViewModelFactory
    {
        ISliderViewModel Create(decimal value, decimal minValue, decimal maxValue);
    }
}
