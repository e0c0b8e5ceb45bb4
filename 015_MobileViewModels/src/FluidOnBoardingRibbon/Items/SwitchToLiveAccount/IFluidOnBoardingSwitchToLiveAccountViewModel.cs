/*
 * Marks one kind of ribbon item view model and adds no members to IFluidOnBoardingItemViewModel.
 */
namespace Mobile.ViewModels.FluidOnBoardingRibbon.Items.SwitchToLiveAccount;

public interface IFluidOnBoardingSwitchToLiveAccountViewModel : IFluidOnBoardingItemViewModel
{
}
