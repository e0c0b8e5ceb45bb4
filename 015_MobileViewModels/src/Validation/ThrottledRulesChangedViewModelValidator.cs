/*
 * Routes every RulesChanged raise through a deferred event built with ThrottlingInterval, and only
 * that event's Raised handler fires RulesChanged to listeners.
 */
using System;
using Core.Tools.Extensions;
using Core.Tools.Timers.DeferredEvent;

namespace Mobile.ViewModels.Validation;

public class ThrottledRulesChangedViewModelValidator<TViewModel> : MobileValidatorBase<TViewModel>, IDisposable
{
  public static readonly TimeSpan ThrottlingInterval = 500.Milliseconds();

  private readonly IDeferredEvent _deferredEvent;

  public ThrottledRulesChangedViewModelValidator(IDeferredEventsFactory deferredEventsFactory)
  {
    _deferredEvent = deferredEventsFactory.Create(ThrottlingInterval, 1);
    _deferredEvent.Raised += DeferredEventOnRaised;
  }

  private void DeferredEventOnRaised()
  {
    // Calls the base raise directly, because the overridden RaiseRulesChanged would only hand the
    // call back to the deferred event.
    base.RaiseRulesChanged();
  }

  protected override void RaiseRulesChanged()
  {
    _deferredEvent.RaiseIfNeeded();
  }

  public virtual void Dispose()
  {
    _deferredEvent.Raised -= DeferredEventOnRaised;
    _deferredEvent.Dispose();
  }
}
