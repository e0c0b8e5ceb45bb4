using System;
using Core.Binding.Core;
using Mobile.ViewModels.FluidOnBoardingRibbon.Infrastructure;

namespace Mobile.ViewModels.FluidOnBoardingRibbon.Items
{
    /// <summary>
    /// One kind of fluid onboarding ribbon: its text, colour and the commands of its two buttons.
    /// Color is null when CustomColor gives the colour.
    /// </summary>
    public interface IFluidOnBoardingItemViewModel : IDisposable
    {
        IMobileCommand TryToExecuteOnBoardingCommand { get; }
        IMobileCommand HideOnBoardingCommand { get; }
        string Title { get; }
        FluidOnboardingRibbonState State { get; }
        FluidOnBoardingColor? Color { get; }
        string CustomColor { get; }
        bool IsCloseButtonVisible { get; }
        bool IsNavigationArrowVisible { get; }
    }
}
