/*
 * Lets a ribbon item ask for the ribbon to be hidden: ForceHideRibbon raises
 * UserHideSwitchToLiveRibbon for its subscribers. The class is exported under both the
 * event-source and the service interface.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.FluidOnBoardingRibbon.Infrastructure
{
    [Export(InstanceKind.Singleton, typeof(IUserForceHideFluidOnboardingEventSource), typeof(IUserForceHideFluidOnboardingRibbonService))]
    public class UserForceHideFluidOnboardingRibbonEventSource : IUserForceHideFluidOnboardingEventSource, IUserForceHideFluidOnboardingRibbonService
    {
        public event Action UserHideSwitchToLiveRibbon;

        public void ForceHideRibbon()
        {
            UserHideSwitchToLiveRibbon.Raise();
        }
    }
}
