/*
 * Analytics contract: Initialize paired with an Initialization task, Identify by user id or by
 * property dictionary, Reset, and Track of an IAnalyticEvent.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Mobile.Domain.Analytic.Events;

namespace Mobile.Domain.Analytic
{
  public interface IAnalyticService
  {
    Task Initialization { get; }

    void Initialize();

    void Identify(Dictionary<string, object> userProperties);

    void Identify(string userId);

    void Reset();

    void Track(IAnalyticEvent analyticEvent);
  }
}
