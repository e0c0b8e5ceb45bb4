/*
 * Declares a factory that wraps a given ITarget in a constant target context of the same type.
 */
using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Trading.Signals;

namespace Mobile.ViewModels.Chart.Targets.Common.Context
{
    public interface ITargetConstantContextFactory
    {
        ITargetConstantContext<TTarget> Create<TTarget>(TTarget target) where TTarget : ITarget;
    }
}
