/*
 * Names its own type for a nullable bool value source.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Settings
{
    public interface IFluidOnBoardingAvailabilityValueSource : IValueSource<bool?>
    {
    }
}
