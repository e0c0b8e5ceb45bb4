/*
 * Ready-status provider that supplies one DateTime for the start of deal requests.
 */
using Mobile.Domain.Application.Ready;
using System;

namespace Mobile.Domain.Repositories.Deals
{
    public interface IDealRequestStartTimeProvider : IReadyStatusProvider
    {
        DateTime GetDealRequestStartTime();
    }
}
