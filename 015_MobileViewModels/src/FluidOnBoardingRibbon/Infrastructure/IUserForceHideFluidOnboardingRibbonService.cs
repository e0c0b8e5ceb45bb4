/*
 * Has the same two members as the event source interface: an event with no arguments and a method
 * with no parameters.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.FluidOnBoardingRibbon.Infrastructure
{
    public interface IUserForceHideFluidOnboardingRibbonService
    {
        event Action UserHideSwitchToLiveRibbon;
        void ForceHideRibbon();
    }
}
