/*
 * Bindable, disposable contract for the onboarding ribbon. IsRibbonVisible says whether the ribbon
 * shows, and CurrentViewModel is the item currently shown, or null when there is none. Both are
 * read-only to callers.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.FluidOnBoardingRibbon.Infrastructure;
using Mobile.ViewModels.FluidOnBoardingRibbon.Items;
using Mobile.ViewModels.FluidOnBoardingRibbon.Items.AppleHiddenEmailForbidden;
using Mobile.ViewModels.FluidOnBoardingRibbon.Items.DepositNow;
using Mobile.ViewModels.FluidOnBoardingRibbon.Items.OAuthRibbonRule;
using Mobile.ViewModels.FluidOnBoardingRibbon.Items.SwitchToLiveAccount;
using System.ComponentModel;

namespace Mobile.ViewModels.FluidOnBoardingRibbon;

public interface IFluidOnBoardingRibbonViewModel : INotifyPropertyChanged, IDisposable
{
    bool IsRibbonVisible { get; }
    IFluidOnBoardingItemViewModel? CurrentViewModel { get; }
}
