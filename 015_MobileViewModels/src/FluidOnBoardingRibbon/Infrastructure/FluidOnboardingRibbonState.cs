namespace Mobile.ViewModels.FluidOnBoardingRibbon.Infrastructure
{
    /// <summary>
    /// Which ribbon, if any, the fluid onboarding shows. None, the default, hides the ribbon.
    /// </summary>
    public enum FluidOnboardingRibbonState
    {
        None,
        RibbonAppleHiddenAccountUsedIssue,
        RibbonRuleFromProtoCIDGetInAppRibbonRes,
        RibbonDemoAndCouldCreateLive,
        SwitchToLiveAccount,
        DepositNow
    }
}
