/*
 * Value source of FluidOnboardingRibbonState of the IValueSourcePerDependency kind. It adds
 * OnUpdated, a call with no arguments and no result that sits outside the value-source contract.
 * Everything else comes from the base interface.
 */
using System;
using System.ComponentModel;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories;
using Mobile.Domain.User;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Services.AppleHiddenEmail;

namespace Mobile.ViewModels.FluidOnBoardingRibbon.Infrastructure
{
    public interface IFluidOnBoardingRibbonStateValueSource : IValueSourcePerDependency<FluidOnboardingRibbonState>
    {
        void OnUpdated();
    }
}
