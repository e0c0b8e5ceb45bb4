/*
 * A disposable value source of bool. It declares no members of its own beyond those it inherits.
 */
using System;
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Account;
using Mobile.Domain.User;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.FluidOnBoardingRibbon.Infrastructure
{
    public interface IForceHideFluidOnboardingRibbonValueSource : IValueSource<bool>, IDisposable
    {
    }
}
