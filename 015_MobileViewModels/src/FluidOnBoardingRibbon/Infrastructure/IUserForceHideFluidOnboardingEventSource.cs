/*
 * Declares an event that passes no arguments and a method that takes none; it holds no state or
 * code of its own.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.FluidOnBoardingRibbon.Infrastructure
{
    public interface IUserForceHideFluidOnboardingEventSource
    {
        event Action UserHideSwitchToLiveRibbon;
        void ForceHideRibbon();
    }
}
