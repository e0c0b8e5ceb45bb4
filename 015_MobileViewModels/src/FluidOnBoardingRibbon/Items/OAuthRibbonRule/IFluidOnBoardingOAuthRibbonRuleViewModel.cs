/*
 * A ribbon item view model that also raises property change notifications and declares nothing
 * else.
 */
using System.ComponentModel;

namespace Mobile.ViewModels.FluidOnBoardingRibbon.Items.OAuthRibbonRule;

public interface IFluidOnBoardingOAuthRibbonRuleViewModel : IFluidOnBoardingItemViewModel, INotifyPropertyChanged
{
}
